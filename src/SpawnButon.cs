/*
 * Scatters clickable buttons over the faces of the mystic cube and handles clicks on them.
 * SpawnButton zeroes this object's local rotation while it works. For each of spawnAmount random
 * directions, it snaps the direction to a face and places a button just outside that face,
 * parented to CubeMoving's MysticCube. It then orients and offsets the button for that face.
 * Update clears the buttons when the scene leaves cooking, and on a left click raycast to a
 * CubeButton it hides that button's marker child, counts it, and turns its particle effects green.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnButon : MonoBehaviour
{
    public static SpawnButon SINGLETON;
    /// <summary>
    /// Holds every spawned button so Update and DestroyButton can destroy them later.
    /// </summary>
    List<GameObject> SpawnedButton = new List<GameObject>();
    public GameObject Prefab;
    public Vector3 direction;
    /// <summary>
    /// Number of marker children hidden by clicks. DestroyButton resets it only when at least one
    /// button exists.
    /// </summary>
    public int count;
    Vector3 rota;

    public int spawnAmount;

    ParticleSystem ps;

    private void Awake()
    {
        SINGLETON = this;
    }

    void Start()
    {
        
    }

    public void SpawnButton()
    {
        // Saves the rotation and zeroes it. SetRotation reads transform.localEulerAngles, so
        // during spawning those components are all 0; the rotation is restored after the loop.
        rota = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(0, 0, 0);

        for (int i = 0; i < spawnAmount; i++)
        {
            // One float argument selects the float overload, so each component lies in [-1, 1].
            direction = new Vector3(Random.Range(-1, 1f), Random.Range(-1, 1f), Random.Range(-1, 1f));

            SetDirection(direction.x, direction.y, direction.z);

            // Offsets by slightly more than half the scale on each axis. Example: scale 2 with
            // direction.x = 1 puts the button 1.0256 units out along x.
            Vector3 spawnPos = new Vector3(transform.position.x + (transform.localScale.x / 1.95f) * direction.x , transform.position.y + (transform.localScale.y / 1.95f) * direction.y, transform.position.z + (transform.localScale.z / 1.95f) * direction.z);

            // Spawned as a child of the cube, so the button moves with it.
            GameObject button = Instantiate(Prefab, spawnPos, Quaternion.identity, CubeMoving.SINGLETON.MysticCube.transform);

            SetRotation(button, direction.x, direction.y, direction.z);

            SpawnedButton.Add(button);
            button.GetComponent<CorrectionButtonPlacement>().CheckPlacement();
        }
        transform.localEulerAngles = rota;
    }

    public void DestroyButton()
    {
        foreach (var item in SpawnedButton)
        {
            Destroy(item);
            count = 0;
        }
        SpawnedButton.Clear();
    }

    /// <summary>
    /// The component with the largest magnitude is set to exactly ±1, and the other two are
    /// re-rolled in [-0.75, 0.75] so buttons stay off the edges. Example: (0.8, −0.3, 0.1) becomes
    /// (1, r, r). The strict comparisons use the original x, y, z, so at most one branch runs.
    /// </summary>
    private void SetDirection(float x, float y, float z)
    {
        if (Mathf.Abs(x) > Mathf.Abs(y) && Mathf.Abs(x) > Mathf.Abs(z))
        {
            if (direction.x < 0)
            {
                direction.x = -1;
                direction = new Vector3(direction.x, Random.Range(-.75f, .75f), Random.Range(-.75f, .75f));
            }
            else if (direction.x >= 0)
            {
                direction.x = 1;
                direction = new Vector3(direction.x, Random.Range(-.75f, .75f), Random.Range(-.75f, .75f));
            }
        }

        if (Mathf.Abs(y) > Mathf.Abs(x) && Mathf.Abs(y) > Mathf.Abs(z))
        {
            if (direction.y < 0)
            {
                direction.y = -1;
                direction = new Vector3(Random.Range(-.75f, .75f), direction.y, Random.Range(-.75f, .75f));
            }
            else if (direction.y >= 0)
            {
                direction.y = 1;
                direction = new Vector3(Random.Range(-.75f, .75f), direction.y, Random.Range(-.75f, .75f));
            }
        }
        
        if (Mathf.Abs(z) > Mathf.Abs(x) && Mathf.Abs(z) > Mathf.Abs(y))
        {
            if (direction.z < 0)
            {
                direction.z = -1;
                direction = new Vector3(Random.Range(-.75f, .75f), Random.Range(-.75f, .75f), direction.z);
            }
            else if (direction.z >= 0)
            {
                direction.z = 1;
                direction = new Vector3(Random.Range(-.75f, .75f), Random.Range(-.75f, .75f), direction.z);
            }
        }
    }

    /// <summary>
    /// Compares against exact ±1, which SetDirection assigns. The local position overrides push the
    /// button flush to its face in the cube's local space, at z = ±0.52 for x faces and x = −0.5 or
    /// 0.53 for z faces.
    /// </summary>
    private void SetRotation(GameObject go, float x, float y, float z)
    {
        if (direction.x == -1)
        {
            go.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0, transform.localEulerAngles.z);
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, .52f);
        }
        if (direction.x == 1)
        {
            go.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 180, transform.localEulerAngles.z);
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -.52f);
        }
        if (direction.y == -1)
        {
            go.transform.localEulerAngles = new Vector3(90, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
        if (direction.y == 1)
        {
            go.transform.localEulerAngles = new Vector3(270, transform.localEulerAngles.y, transform.localEulerAngles.z);
        }
        
        if (direction.z == -1)
        {
            go.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 270, transform.localEulerAngles.z);
            go.transform.localPosition = new Vector3(-.5f, go.transform.localPosition.y, go.transform.localPosition.z);
        }
        if (direction.z == 1)
        {
            go.transform.localEulerAngles = new Vector3(0, 90, transform.localEulerAngles.z);
            go.transform.localPosition = new Vector3(.53f, go.transform.localPosition.y, go.transform.localPosition.z);
        }
    }

    void Update()
    {
        if(ChangeScene.SINGLETON != null)
        {
            if(ChangeScene.SINGLETON.CurrentScene != SceneMode.Cooking && SpawnedButton.Count > 0)
            {
                foreach (var item in SpawnedButton)
                {
                    Destroy(item);
                }
                SpawnedButton.Clear();
            }
        }

        // Needs a camera tagged MainCamera.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out RaycastHit hit))
        {
            if (hit.collider.tag == "CubeButton")
            {
                foreach (Transform item in hit.transform)
                {
                    // A marker is counted once, because it is hidden on the first click and
                    // skipped afterwards.
                    if(item.tag == "CubeButtonToDesactivate")
                    {
                        if (item.gameObject.activeInHierarchy)
                        {
                            item.gameObject.SetActive(false);
                            count++;
                        }
                    }
                    else 
                    {

                        // Every child that is not a marker must carry a ParticleSystem. Module
                        // structs are handles, so setting properties on these copies changes the
                        // live system.
                        ps = item.GetComponent<ParticleSystem>();
                        var main = ps.main;
                        main.startColor = Color.green;
                        main.startRotation = 0;

                        var col = ps.colorOverLifetime;
                        Gradient grad = new Gradient();
                        // Solid opaque green over the whole lifetime.
                        grad.SetKeys(new GradientColorKey[] { new GradientColorKey(Color.green, 0.0f), new GradientColorKey(Color.green, 1.0f) }, new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1.0f, 1.0f) });
                        col.color = grad;
                        var rot = ps.rotationOverLifetime;
                        rot.enabled = false;

                        // The clicked button's own particle system gets the same green, unrotated
                        // look.
                        ps = hit.collider.GetComponent<ParticleSystem>();
                        main = ps.main;
                        main.startColor = Color.green;
                        main.startRotation = 0;

                        col = ps.colorOverLifetime;
                        col.color = grad;
                        rot = ps.rotationOverLifetime;
                        rot.enabled = false;
                    }
                }
            }
        }
    }
}

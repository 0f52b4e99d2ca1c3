/*
 * Pushes this object away from overlapping objects tagged CubeButton. CheckPlacement does one push
 * pass. If a CubeButton is still within 0.12 afterwards, it sets correcPlacement, and Update
 * repeats the pass every frame until no CubeButton is in range.
 */
using System;
using UnityEngine;

public class CorrectionButtonPlacement : MonoBehaviour
{
    
    public Collider[] tempOverlap;
    bool correcPlacement;
    public float Radius;

    void Update()
    {

        if (correcPlacement)
        {
           tempOverlap = Physics.OverlapSphere(transform.position, 0.12f);
            foreach (Collider c in tempOverlap)
            {
                if (c.tag == "CubeButton")
                    if (c.gameObject != gameObject)
                    {
                        Vector3 otherPosition = (c.transform.position);
                        Vector3 moveDir = ((transform.position) - otherPosition).normalized;
                        // Places this object exactly Radius*2 from the other object's centre,
                        // along the line between them. For example, Radius 0.05 puts the centres
                        // 0.1 apart. With several overlaps, the last one in the array decides the
                        // final position.
                        transform.position = (c.transform.position + Radius * 2 * (moveDir));
                    }
            }
            if (Array.Find(tempOverlap, x => x.tag == "CubeButton") == null)
                correcPlacement = false;
        }
        
    }
    public void CheckPlacement()
    {

        tempOverlap = Physics.OverlapSphere(transform.position, 0.12f);
        foreach (Collider c in tempOverlap)
        {
            if (c.tag == "CubeButton")
                if (c.gameObject != gameObject)
                {
                    Vector3 otherPosition = (c.transform.position);
                    Vector3 moveDir = ((transform.position) - otherPosition).normalized;
                    transform.position = (c.transform.position + Radius * 2 * (moveDir));
                }
        }

        tempOverlap = Physics.OverlapSphere(transform.position, 0.12f);
        if ((Array.Find(tempOverlap, x => x.tag == "CubeButton") != null))
        correcPlacement = true;
        

    }
}

/*
 * Spins the active planet with mouse drags, lets it coast after release, and moves the camera
 * along z with the scroll wheel within limits set by the planet's size. Update does nothing while
 * ActivePlanet is inactive; otherwise it reads input in SetUpForMoving, applies drag and coasting
 * spin in RotateWithImpulse, then zooms, clamps and aims the camera in CameraZoom. Drag state is
 * shared through fields, and mouseDisplacement from the latest drag frame also sets the spin
 * speed. While a utensil is flagged for phase-4 placement, CameraZoom also glides it and a cloud
 * object toward their targets.
 */
using UnityEngine;

public class MovingPlanet : MonoBehaviour
{

	public GameObject ActivePlanet;
	[Header("Teawkable Rotation")]
	[Range(1f, 100f)]
	public float SpinningSpeedMultiplier;

	public float MinRotatingSpeed;

	[Range(1f, 100f)]
	public float DeacreseSpeedMultiplier;

	[Header("Teawkable Camera")]
	public float MinZoom = 2.0f;
	public float MaxZoom = 10.0f;
	public float MouseDragSensitivity = 1f;
	public float MouseZoomSensitivity = 1f;
	public float LerpSpeed;
	public float LerpSpeedForUtensil = 10;
	[HideInInspector]
	public Vector3 DesiredPosition;
	[HideInInspector]
	public bool SetPosition = false;

	private bool clicOnceOnCollider = false;
	private float speedX;
	private float speedY;

	private Vector3 mouseDisplacement;

	private bool startDeacrese;
	private bool canMoveWithContinousMouse;

	private RaycastHit movePlanet;

	private Transform self;
	private Vector3 prevMousePosition;
	private Vector3 currentMousePosition;
	void Start()
	{
		self = GetComponent<Transform>();
		
		DesiredPosition = transform.position;
	}
	void Update()
	{
		if (!ActivePlanet.gameObject.activeInHierarchy)
		{
			return;
		}
		SetUpForMoving();

		RotateWithImpulse();

		CameraZoom();
	}

	private void RaycastForMovingPlanet()
	{
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
		{
            clicOnceOnCollider = true;
        }
	}

	private void MovingThePlanet()
	{
        if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
        {
			mouseDisplacement = currentMousePosition - prevMousePosition;

			// Pixels are divided by screen size and y is negated, so rotation follows the fraction
			// of the screen dragged; for example 96 px across a 1920 px screen gives 0.05, times
			// MouseDragSensitivity degrees about the camera's down axis.
			mouseDisplacement.x /= Screen.width;
			mouseDisplacement.y /= -Screen.height;

			Quaternion qx = Quaternion.AngleAxis(mouseDisplacement.x * MouseDragSensitivity, -transform.up);
			Quaternion qy = Quaternion.AngleAxis(mouseDisplacement.y * MouseDragSensitivity, transform.right);

			ActivePlanet.transform.localRotation = qx * qy * ActivePlanet.transform.localRotation;
		}
		// Updated every frame, pressed or not, so the next drag frame measures only new movement.
		prevMousePosition = currentMousePosition;
    }

	private void SetUpForMoving()
	{
		currentMousePosition = Input.mousePosition;
		// Drag rotation runs before the press is handled, so it first applies on the frame after
		// the press, once prevMousePosition has been set to the press point.
		if (clicOnceOnCollider)
        {
			MovingThePlanet();
		}

		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
			prevMousePosition = currentMousePosition;
			RaycastForMovingPlanet();
			canMoveWithContinousMouse = true;
		}

		if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
		{
            clicOnceOnCollider = false;
			canMoveWithContinousMouse = false;
			// Release starts coasting, with the speeds left at their last drag values.
			startDeacrese = true;
		}
	}

	private void RotateWithImpulse()
	{
		if (canMoveWithContinousMouse)
		{
			//Multiplying by displacement - speed increases
			speedX = mouseDisplacement.x * SpinningSpeedMultiplier;
			// While the button is held, this spin adds to the drag rotation in MovingThePlanet,
			// scaled by SpinningSpeedMultiplier.
			ActivePlanet.transform.Rotate(Vector3.down, speedX);

			speedY = mouseDisplacement.y * SpinningSpeedMultiplier;
			ActivePlanet.transform.Rotate(Vector3.right, speedY);

		}

		//What happens after releasing the Mouse
		if(startDeacrese == true && canMoveWithContinousMouse == false)
        {
			// Coasting slows speedX toward MinRotatingSpeed in either direction by
			// DeacreseSpeedMultiplier per second, while speedY slows by 1 per second; a speed
			// already within plus or minus MinRotatingSpeed is left alone, so the planet keeps
			// turning slowly.
			if(speedX > MinRotatingSpeed)
            {
				speedX = speedX - Time.deltaTime * DeacreseSpeedMultiplier;
			}
			if (speedX < -MinRotatingSpeed)
			{
				speedX = speedX + Time.deltaTime * DeacreseSpeedMultiplier;
			}
			ActivePlanet.transform.Rotate(Vector3.down, speedX);

			if (speedY > MinRotatingSpeed)
			{
				speedY = speedY - Time.deltaTime;
			}

			if (speedY < -MinRotatingSpeed)
			{
				speedY = speedY + Time.deltaTime;
			}
			ActivePlanet.transform.Rotate(Vector3.right, speedY);
		}
	}

	private void CameraZoom()
	{
		if (SetPosition)
		{
			IniPos();
		}
		// Scrolling is only read while the camera z lies within this band, whose far end is the far
		// clamp below; the clamps still bound the result.
		if (self.position.z >= ActivePlanet.transform.position.z - ActivePlanet.transform.lossyScale.z / 2 - MinZoom && self.position.z <= ActivePlanet.transform.position.z + ActivePlanet.transform.lossyScale.z / 2 + MaxZoom)
		{
			float newZoom = Input.GetAxis("Mouse ScrollWheel");
			if(newZoom != 0)
            {
				// A positive scroll value moves the target toward negative z.
				DesiredPosition += Vector3.forward * (newZoom * MouseZoomSensitivity * -1);
			}
			
			
		}
			 

		//Make the Camera Lerp
		self.position = Vector3.Lerp(self.position, DesiredPosition, Time.deltaTime * LerpSpeed);

		//Limite Camera position near the planet
		if (self.position.z < ActivePlanet.transform.position.z + ActivePlanet.transform.lossyScale.z / 2 + MinZoom)
		{
			// Example: a planet at z 0 with lossy z scale 4, MinZoom 2 and MaxZoom 10 keeps the
			// camera z between 4 and 12; the camera and the target are both reset so the lerp does
			// not pull back out.
			float tempPos = ActivePlanet.transform.position.z + ActivePlanet.transform.lossyScale.z / 2 + MinZoom;

			self.position = new Vector3(self.position.x, self.position.y, tempPos);

			DesiredPosition = new Vector3(self.position.x, self.position.y, tempPos);
		}

		//Limite Camera position far from the planet
		if (self.position.z > ActivePlanet.transform.position.z + ActivePlanet.transform.lossyScale.z / 2 + MaxZoom)
		{
			float tempPos = ActivePlanet.transform.position.z + ActivePlanet.transform.lossyScale.z / 2 + MaxZoom;

			self.position = new Vector3(self.position.x, self.position.y, tempPos);

			DesiredPosition = new Vector3(self.position.x, self.position.y, tempPos);
		}

		// Aiming after the clamps keeps the camera facing the planet whatever position was set.
		transform.LookAt(ActivePlanet.transform);

		if (UtensilTransition.SINGLETON.correctPlacementPhase4)
        {
			// The utensil eases toward its phase-4 placement at LerpSpeedForUtensil, scaled by
			// frame time.
			UtensilTransition.SINGLETON.transform.position = Vector3.Lerp(UtensilTransition.SINGLETON.transform.position, UtensilTransition.SINGLETON.PlacementPhase4.transform.position, Time.deltaTime * LerpSpeedForUtensil);

			// When both cube singletons exist, the cloud eases to a point just below the mystic
			// cube whether or not CanUpdateCloud is set.
			if (CubeUtensil.SINGLETON != null && CubeMoving.SINGLETON != null && !(CubeMoving.SINGLETON.CanUpdateCloud))
            {
				
				CubeMoving.SINGLETON.cloud.transform.position = Vector3.Lerp(CubeMoving.SINGLETON.cloud.transform.position, CubeMoving.SINGLETON.MysticCube.transform.position + new Vector3(0, -0.009040833f, 0), Time.deltaTime * LerpSpeedForUtensil);
			}

			if (CubeUtensil.SINGLETON != null && CubeMoving.SINGLETON != null && CubeMoving.SINGLETON.CanUpdateCloud == true)
			{

				CubeMoving.SINGLETON.cloud.transform.position = Vector3.Lerp(CubeMoving.SINGLETON.cloud.transform.position, CubeMoving.SINGLETON.MysticCube.transform.position + new Vector3(0, -0.009040833f, 0), Time.deltaTime * LerpSpeedForUtensil);
			}
		}
	}

	private void IniPos()
	{
		transform.LookAt(ActivePlanet.transform);
		SetPosition = false;
	}
}

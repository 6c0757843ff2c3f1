/*
 * Floats a rigidbody once it sinks below a water height. Update latches two depth flags and slowly
 * lowers the buoyancy target while the object is under the line, raising it when above.
 * FixedUpdate then damps horizontal speed and pulls vertical speed toward that target. A kinematic
 * body or a missing rigidbody or collider resets the state and disables the component.
 */
using UnityEngine;

[System.Serializable]
public class Boyancy : MonoBehaviour
{
	private Rigidbody TheRigidBody = null;
	private Collider TheCollider = null;
	private Transform TheTransform = null;
	private GameObject TheGameObject = null;
	
	public float WaterUnderPosition = 88.98789f;
	public float boyancy = 21.5001f;
	public float BoyancyDefault = 21.5001f;
	public float randomTurn = 5.0001f;
	private bool bFirstBoyancyOn = false;
	private bool bFirstBoyancyOn2 = false;
	private float iDragDefault = .0001f;
	
	public void Awake()
	{
		InitBoyancy();	
	}
	
	public void InitBoyancy() 
	{
		if(TheGameObject == null) TheGameObject = this.gameObject;
		
		if(TheRigidBody == null) TheRigidBody = TheGameObject.GetComponent<Rigidbody>();
		if(TheCollider == null) TheCollider = TheGameObject.GetComponent<Collider>();
		if(TheTransform == null) TheTransform = transform;
		
		// With Unity's default gravity of -9.81 this gives 12.3101 upward units.
		BoyancyDefault = (Physics.gravity.y - 2.5001f) * -1;
 		boyancy = BoyancyDefault;
 		randomTurn = 10.0001f;
 		WaterUnderPosition = 88.98789f - .10001f; //loweered by nearly 0.1 because it was too early to start swimming up.
 		bFirstBoyancyOn = false;
 		bFirstBoyancyOn2 = false;
	}
	
	public void Start () 
	{
		if(TheRigidBody == null) TheRigidBody = TheGameObject.GetComponent<Rigidbody>();
		if(TheRigidBody != null && iDragDefault == 0) iDragDefault = TheRigidBody.drag;
		InitBoyancy();	
	}
	
	public void Update()
	{
		TheTransform = transform;
		
		//only start swimming up and pulling down once bjectt has breached the first threshold
			if((TheTransform.position.y <= WaterUnderPosition - 0.3f)) bFirstBoyancyOn = true;
			if((TheTransform.position.y <= WaterUnderPosition - 0.0050f)) bFirstBoyancyOn2 = true;
			
		if(bFirstBoyancyOn)
		{
			if(TheTransform.position.y <= WaterUnderPosition)
			{
				// Falling at 0.0901 per second from 12.3101, boyancy drops below the 10 needed by
				// FixedUpdate after about 25.6 seconds under water.
				boyancy -= .0901f * Time.deltaTime;
			}
			else boyancy += .0901f * Time.deltaTime;
		}
		if(boyancy < 0) boyancy = 0;
		if(boyancy > BoyancyDefault) boyancy = BoyancyDefault;
	}
				
		 public void FixedUpdate() 
		{
			if(TheRigidBody != null && TheCollider != null)
			{
				if(TheRigidBody.isKinematic == false)
				{
					if((TheTransform.position.y <= WaterUnderPosition) && (boyancy >= 10) && bFirstBoyancyOn && bFirstBoyancyOn2)
					{
						// Multiplying x and z by 0.0099 each physics step stops horizontal drift
						// almost at once.
						TheRigidBody.velocity = new Vector3(TheRigidBody.velocity.x * .0099f, TheRigidBody.velocity.y, TheRigidBody.velocity.z);
						TheRigidBody.velocity = new Vector3(TheRigidBody.velocity.x, TheRigidBody.velocity.y, TheRigidBody.velocity.z * .0099f);
						// Only y is eased, by deltaTime, toward boyancy as an upward speed.
						TheRigidBody.velocity = Vector3.Lerp(TheRigidBody.velocity, new Vector3(TheRigidBody.velocity.x, boyancy, TheRigidBody.velocity.z), Time.deltaTime); 
					}
				}
				else
				{
					InitBoyancy();
					if(TheRigidBody)
					{
	        			if(TheRigidBody.isKinematic == false) TheRigidBody.velocity = new Vector3(0,0,0);
					}
					// Disabling stops both Update and FixedUpdate until something enables the
					// component again.
					enabled = false;
				}
			}
			else
			{
				InitBoyancy();
				if(TheRigidBody)
				{
        			if(TheRigidBody.isKinematic == false) TheRigidBody.velocity = new Vector3(0,0,0);
				}
				enabled = false;
			}
   		}
    	
   		public void Main () 
   		{
   		}
}

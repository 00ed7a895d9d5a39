using UnityEngine;

/// <summary>
/// Moves the sphere along world X and jumps, driven by on-screen GUITexture buttons by touch or
/// mouse.
/// </summary>
[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof (Rigidbody))]
 public class LeftRightJump : MonoBehaviour 
     {
     public GUITexture guiLeft;
     public GUITexture guiRight;
     public GUITexture guiJump;
     bool moveLeft = false;
     bool moveRight = false;
     bool doJump = false;
     public float moveSpeed = 5f;
     public float jumpForce = 50f;
     public bool grounded = true;
 
     void Start()
     {
         // Physics.gravity is global, so this changes every rigidbody in the scene, not just this
         // one.
         Physics.gravity = new Vector3(0, -40f, 0);   // Faster falling so pres doesnt feel floaty
     }
 
     void Update()
     {
         if (Input.touchCount > 0)   // If the screen is being touched
         {   
             for (int i = 0; i < Input.touchCount; i++)     // Loop over all fingers currently touching
             {
                 var touch = Input.GetTouch(i);     // Get the ith finger touching
 
                 // Buttons latch only on Began, so a finger sliding onto a button does nothing.
                 if (touch.phase == TouchPhase.Began)   // If the finger just started touching
                 {
                     if (guiLeft.HitTest(touch.position, Camera.main))  // check if this finger is touching the left button
                     {
                         moveLeft = true;
                     }
 
                     if (guiRight.HitTest(touch.position, Camera.main))  // check if this finger is touching the right button
                     {
                         moveRight = true;
                     }
 
                     if (guiJump.HitTest(touch.position, Camera.main))  // check if this finger is touching the jump button
                     {
                         doJump = true;
                     }
                 }
 
                 // Any one finger lifting clears all three flags, even while other fingers still
                 // hold buttons.
                 if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)   // If the fingers finished touching
                 {
                     doJump = moveLeft = moveRight = false;  // Stop all movement
                     // Vector2.zero widens to a Vector3 with z 0, so all motion including falling
                     // stops.
                     GetComponent<Rigidbody>().velocity = Vector2.zero; // and velocity
                 }
             }
         }
 
         // The mouse path mirrors the touch path so the buttons work in the editor.
         if ( Input.GetMouseButtonDown(0) )     // Alternatively dopr he same as above but for the mouse to allow testing in editor
         {
             if (guiLeft.HitTest ( Input.mousePosition, Camera.main ))
             {
                 moveLeft = true;
             }
 
             if (guiRight.HitTest( Input.mousePosition, Camera.main ))
             {
                 moveRight = true;
             }
 
             if (guiJump.HitTest( Input.mousePosition, Camera.main ))
             {
                 doJump = true;
             }
         }
 
         if (Input.GetMouseButtonUp(0))
         {
             doJump = moveLeft = moveRight = false;  // Stop all movement
             GetComponent<Rigidbody>().velocity = Vector2.zero; // and velocity
         }
     }
 
     void FixedUpdate()
     {
         if (moveLeft)
         {
             // Inside FixedUpdate, deltaTime is the fixed step. With moveSpeed 5 and a 0.02 step,
             // the force is 0.1 per step.
             GetComponent<Rigidbody>().AddForce ( new Vector3 (-moveSpeed * Time.deltaTime, 0, 0) );
             // Yaw 0 faces left and 180 faces right; holding both buttons leaves it at 180.
             transform.rotation = Quaternion.Euler(0f,0f,0f);
         }
         if (moveRight)
         {
             GetComponent<Rigidbody>().AddForce ( new Vector3 (moveSpeed * Time.deltaTime, 0, 0) );
             transform.rotation = Quaternion.Euler(0f,180f,0f);
         }
         if (doJump)
         {
             // A held jump does not repeat until a collision sets grounded again.
             if (grounded)  // Check if grounded
             {
                 GetComponent<Rigidbody>().AddForce( new Vector3 (0, jumpForce, 0) );
                 grounded = false;
             }
         }
     }
 
     /// <summary>
     /// Any collision counts as ground, including walls and ceilings.
     /// </summary>
     void OnCollisionEnter (Collision collision)
     {
         grounded = true;
     }
 }

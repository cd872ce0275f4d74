using UnityEngine;

public class TextMover : MonoBehaviour {

	[SerializeField]
	private float speed = 30.0f;
	
	// Update is called once per frame
    void Update() {
	    float h, v;
        GetMobile(out h, out v);    
        // The touch delta is in pixels for this frame, scaled again by speed and deltaTime.
        transform.position += new Vector3(h, v) * speed * Time.deltaTime;
    }
	
	/// <summary>
    /// A mobile input so that  we can also test on Android or iOS
    /// </summary>
    /// <param name="h"></param>
    /// <param name="v"></param>
    private void GetMobile(out float h, out float v) {
        // Only the first touch moves the text, and only while it is moving; otherwise there is no
        // motion.
        if ((Input.touchCount > 0) && (Input.GetTouch(0).phase == TouchPhase.Moved))
        {
            Vector2 touchDeltaPosition = Input.GetTouch(0).deltaPosition;
            h = touchDeltaPosition.x;
            v = touchDeltaPosition.y;
        }
        else
            h = v = 0.0f;
    }
    /// <summary>
    /// Reads the input axes named Horizontal and Vertical, each in the range −1 to 1.
    /// </summary>
    private void GetDesktop(out float h, out float v) {
        h = Input.GetAxis("Horizontal");
        v = Input.GetAxis("Vertical");
    }
}

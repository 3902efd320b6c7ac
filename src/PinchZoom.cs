using UnityEngine;

/// <summary>
/// Two-finger pinch zoom for the main camera.
/// </summary>
public class PinchZoom : MonoBehaviour {
	private Camera m_Camera;

	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.


	// Use this for initialization
	void Start ()
	{
		m_Camera = Camera.main;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);


			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			
			// If the camera is orthographic...
			if (m_Camera.orthographic)
			{
				// ... change the orthographic size based on the change in distance between the touches.
				m_Camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
				
				// Make sure the orthographic size never drops below zero.
				m_Camera.orthographicSize = Mathf.Max(m_Camera.orthographicSize, 0.1f);

				// These clamps to the 2 to 5 range overrule the 0.1 floor set just above.
				if (m_Camera.orthographicSize > 5)
				{
					m_Camera.orthographicSize = 5;
				}

				if (m_Camera.orthographicSize < 2)
				{
					m_Camera.orthographicSize = 2;
				}
			}
			else
			{
				// Otherwise change the field of view based on the change in distance between the touches.
				m_Camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
				
				// Clamp the field of view to make sure it's between 0 and 180.
				m_Camera.fieldOfView = Mathf.Clamp(m_Camera.fieldOfView, 0.1f, 179.9f);
			}
		}
	}
}

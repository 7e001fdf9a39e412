/*
 * Moves the object around dotCircle in the XY plane while keeping its z. The radius is the
 * distance measured by SetCircle, and w is the angle in degrees. Start overrides w and speed with
 * fixed values.
 */
using UnityEngine;

public class CircleMovement : MonoBehaviour {
    public float r;
    public float w;
    public float speed;
    public Vector3 dotCircle;
    float x, y;
    bool isRun;

    void Start()
    {
        isRun = true;
        w = 120.0f;
        speed = -120.0f;
    }

	public void SetCircle(Vector3 position)
	{
		dotCircle = position;
        r = Vector3.Distance(transform.position, dotCircle);

	}


    void Update()
    {

        if (isRun == true)
        {
            // Example: a speed of -120 degrees per second completes a turn every 3 seconds, with
            // the angle decreasing.
            w += speed * Time.deltaTime;
            x = Mathf.Cos(w * Mathf.Deg2Rad) * r;
            y = Mathf.Sin(w * Mathf.Deg2Rad) * r;
            transform.position = new Vector3(dotCircle.x + x, dotCircle.y + y, transform.position.z);
        }
    }

    public void Move()
    {
        isRun = true;
    }

    public void PauseMove()
    {
        isRun = false;
    }
}

using UnityEngine;

public class FramAnimatorRotate : MonoBehaviour
{
    public GameObject fram_go;
    public GameObject to_go;
    public float speed = 40f;
    public float run_circle_z = 0f;
    private int temp_z = 0;

    public float temp_speed = 0f;

    public GameObject gaoda_go;

    public float temp_time = 0f;
    public float temp_max = 3f;

    /// <summary>
    /// Polar form of an ellipse with semi-axes gaoda_1 and gaoda_2, taking temp_time as the angle
    /// in radians.
    /// </summary>
    float gaoda_x = 0f; // x=gaoda_1*gaoda_2*cos(temp_time)/ sqrt( (gaoda_2*cos(temp_time))^2 + (gaoda_1*sin(temp_time))^2)
    float gaoda_y = 0f; // y=gaoda_1*gaoda_2*sin(temp_time)/ sqrt( (gaoda_2*cos(temp_time))^2 + (gaoda_1*sin(temp_time))^2)

    public float gaoda_1 = 4f;
    public float gaoda_2 = 5f;



    void Start()
    {
    }

    void Update()
    {
        temp_time += Time.deltaTime * temp_max; 
        // Wraps at a whole turn, so the angle goes on smoothly.
        temp_time %= 2f * Mathf.PI;

        // The object goes round the whole ellipse: x is negative while cos(temp_time) is.
        gaoda_x = gaoda_1 * gaoda_2 * Mathf.Cos(temp_time) / Mathf.Sqrt(Mathf.Pow(gaoda_2 * Mathf.Cos(temp_time), 2) + Mathf.Pow(gaoda_1 * Mathf.Sin(temp_time), 2));
        gaoda_y = gaoda_1 * gaoda_2 * Mathf.Sin(temp_time) / Mathf.Sqrt(Mathf.Pow(gaoda_2 * Mathf.Cos(temp_time), 2) + Mathf.Pow(gaoda_1 * Mathf.Sin(temp_time), 2));

            gaoda_go.transform.localPosition = new Vector3(gaoda_x, gaoda_y, 0f);
    }
}

using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
    public float deltaTime = 0.0f;

    public Text fpsText;
    // Start is called before the first frame update
    void Start()
    {
        fpsText = gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Exponential moving average with weight 0.1 to smooth jitter. Steady 16 ms frames settle
        // near 62.5 fps, which is shown as 63.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        fpsText.text = Mathf.Ceil(fps).ToString();
    }
}

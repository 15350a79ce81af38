/*
 * Shows frames per second, smoothed by an exponential moving average of unscaled frame time.
 */
using UnityEngine;
using UnityEngine.UI;

public class _FPS : MonoBehaviour
{

    Text txtFPS;

    float deltaTime;

    public void Awake()
    {
        txtFPS = GetComponent<Text>();
    }
    void Update()
    {
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        float fps = 1.0f / deltaTime;
        txtFPS.text = "FPS: " + fps.ToString("n0");
    }

}

using UnityEngine;

public class WindWaveAnimator : MonoBehaviour {
    public void Start() {
    }
    public void Update() {
        Vector4 waveAndDistance = renderer.material.GetVector("_WaveAndDistance");
        // x rises and y falls by a random part of deltaTime*0.1*w each frame; at w=1 and dt=0.02
        // that is at most 0.002.
        waveAndDistance.x = waveAndDistance.x + Time.deltaTime * 0.1F * waveAndDistance.w * Random.value;
        waveAndDistance.y = waveAndDistance.y - Time.deltaTime * 0.1F * waveAndDistance.w * Random.value;
        // Vector4 is a struct, so the edited copy must be written back.
        renderer.material.SetVector("_WaveAndDistance", waveAndDistance);
    }
}

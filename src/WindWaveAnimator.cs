[global::System.Serializable]
public class WindWaveAnimator : global::UnityEngine.MonoBehaviour {
    public WindWaveAnimator() {
    }
    public void Start() {
    }
    public void Update() {
        global::UnityEngine.Vector4 speed = renderer.material.GetVector("_WaveAndDistance");
        var amount = speed.w;
        // w scales the drift, so w=0 freezes it; w=2, dt=0.02, random 0.5 adds 0.002 to x.
        speed.x= speed.x + global::UnityEngine.Time.deltaTime * 0.1F  * amount * global::UnityEngine.Random.value;
        // y drifts opposite to x.
        speed.y = speed.y - global::UnityEngine.Time.deltaTime * 0.1F * amount * global::UnityEngine.Random.value;
        renderer.material.SetVector("_WaveAndDistance", new global::UnityEngine.Vector4(speed.x, speed.y, speed.z, speed.w));
    }
}

/*
 * Every interval seconds, moves a half-width UV window across the texture, switching between
 * offsets 0.5 and 0. Each time the step count reaches a whole number, it replays every particle
 * system in the scene.
 */
using UnityEngine;

public class TextureMove : MonoBehaviour {
    public float interval=0.5f;
    private UITexture texture;
    private ParticleSystem[] allParticle;
    private float time;
    private float temp;
    // Use this for initialization
    void Start() {
       texture= GetComponent<UITexture>();
        // This collects every active particle system in the scene at Start, not only this object's
        // children.
        allParticle= FindObjectsOfType<ParticleSystem>();
    }

    // Update is called once per frame
    void Update() {
        time += Time.deltaTime;
        if (time >= interval) {
            
            temp += 0.5f;
            // temp goes 0.5, 1.0, 1.5, 2.0, and so on; halves add exactly in float, so the
            // whole-number test is reliable. The particles play on every second step.
            if (temp % 1 == 0){
                foreach (var item in allParticle) {
                    item.Play();
                }
            }
            texture.uvRect = new Rect(temp % 1, 0, 0.5f, 1);
            time = 0;
        }

    }
}

/*
 * Counts effectDuration seconds down from each enable. When the count runs out, it stops the
 * attached particle system and its children once, and disables a CFX_Demo_Translate on the same
 * object if one is present.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {
    public float effectDuration = 2.5f;

    private float timeLeft;

    void OnEnable() {
        timeLeft = effectDuration;
    }

    void Update() {        
        if (timeLeft > 0) {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0) {
                GetComponent<ParticleSystem>()
                    .Stop(true);
                var translationFX = gameObject.GetComponent<CFX_Demo_Translate>();
                if (translationFX != null) {
                    translationFX.enabled = false;
                }
            }
        }
    }
}

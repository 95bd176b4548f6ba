/*
 * Records `Time.time` each time the object is enabled. Once more than `timeLong` seconds have
 * passed, it invokes `OnFinish` if set and then destroys its own `GameObject`.
 */
using UnityEngine;

public class EffectTimeTrigger : MonoBehaviour
{
    public delegate void Event();

    public Event OnFinish;

    public float timeLong = 1;

    private float time = 0;

    private void OnEnable()
    {
        time = Time.time;    
    }

    // Update is called once per frame
    void Update () {
		// `Time.time` is scaled time, so while `Time.timeScale` is 0 this countdown does not
		// advance.
		if(Time.time-time>timeLong)
        {
            if (OnFinish != null)
            {
                OnFinish();
            }
            Destroy(this.transform.gameObject);
        }
	}
}

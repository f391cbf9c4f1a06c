/*
 * Turns this object about Z like a needle. At full value it sits at startAngle, and it turns
 * through the span between startAngle and endAngle as the value falls.
 */
using UnityEngine;

public class OxygenGauge : MonoBehaviour {

    public float startAngle;
    public float endAngle;

    public float currentValue;
    public float maxValue;
    
	
    void Start() {
        
    }

	
    void Update() {

        // With startAngle 90, endAngle -90 and the value at half of maxValue, the angle is 90 -
        // 0.5 * 180 = 0.
        transform.localEulerAngles = new Vector3(0.0f, 0.0f, startAngle - ((1.0f - currentValue / maxValue)) * Mathf.Abs(endAngle - startAngle));

	}
}

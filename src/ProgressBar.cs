/*
 * Drives an Image fill from a value: setting Progress updates fillAmount to Progress / MaxValue at
 * once, and Start applies the serialized value. For example, 30 of 120 gives 0.25.
 */
using UnityEngine;
using UnityEngine.UI;


public class ProgressBar : MonoBehaviour
{
    public float MaxValue = 1.0f;

    [SerializeField]
    private float _Progress;
    public float Progress
    {
        get
        {
            return _Progress;
        }
        set
        {
            _Progress = value;
            SetValue();
        }
    }

    #region Scene References

    [SerializeField]
    private Image ValuePanel;

    #endregion

    void Start()
    {
        SetValue();
    }

    private void SetValue()
    {
        ValuePanel.fillAmount = Progress / MaxValue;
    }
}

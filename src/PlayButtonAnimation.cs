using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PlayButtonAnimation : MonoBehaviour
{
    private Button _button;
    /// <summary>
    /// Blocks a new punch while one is running; PlayAnim sets it and only ShowComplete clears it,
    /// so extra clicks during the tween are ignored.
    /// </summary>
    private bool _isScaleBack = false;

    void Awake()
    {
        _button = GetComponent<Button>();
        
    }

    // Use this for initialization
    void Start()
    {
        _button.onClick.AddListener(() =>
        {
            PlayAnim();
        });
    }

    private void PlayAnim()
    {
        if (!_isScaleBack)
        {
            _isScaleBack = true;
            // Start each punch from normal size, with earlier tweens on this transform rewound.
            transform.localScale = Vector3.one;
            transform.DORewind();
            transform.DOPunchScale(Vector3.one*0.2f, 0.3f, 10, 90f).OnComplete(()=> { ShowComplete(); });
        }
    }


    void ShowComplete()
    {
        // Restore normal size when the punch finishes.
        transform.localScale = Vector3.one;
        _isScaleBack = false;
    }
}

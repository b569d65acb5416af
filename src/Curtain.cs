/*
 * Shows the inscription panel after a scheduled delay, then scrolls it upward each frame; once its
 * anchored y passes 2800 the achievement sound plays and a countdown of just over 3 seconds loads
 * the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Curtain : MonoBehaviour
{
    public GameObject inscriptionPanel;
    public bool subtitle;
    public bool countdown;
    public float movementSpeed;

    public float timer;

    public void Start()
    {
        HelperFunctions.Invoke(this, () =>
        {
            inscriptionPanel.SetActive(true);
            // Scheduled only when the outer callback runs, so its delay of 10 counts from that
            // point, not from Start.
            HelperFunctions.Invoke(this, () =>
            {
                subtitle = true;
            }, 10);

        }, 2);

    }

    private void Update()
    {
        

        if (subtitle)
        {
            // At movementSpeed 200, a panel starting at y 0 needs 2800 / 200 = 14 seconds to end
            // the scroll.
            inscriptionPanel.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, Time.deltaTime * movementSpeed);

            if (inscriptionPanel.GetComponent<RectTransform>().anchoredPosition.y > 2800)
            {
                Singleton<SoundManager>.Instance.PlayAchievementSound();
                subtitle = false;
                countdown = true;
            }
        }
        if (countdown)
        {
            timer += Time.deltaTime;
            if (timer > 3)
            {
                SceneManager.LoadScene(0);
                countdown = false;
            }
        }
        
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card game's countdown: shows the whole seconds left and, at zero, lets the game decide.
/// </summary>
public class Timer : MonoBehaviour
{
    public float Seconds = 20;
    public Text text;
    public CardsGame cardsGame;
    private float left;

    public void Restart()
    {
        gameObject.SetActive(true);
        left = Seconds;
        text.text = Seconds.ToString();
    }

    private void Update()
    {
        if (left > 0)
        {
            left -= Time.deltaTime;
            text.text = ((int)System.Math.Ceiling(left)).ToString();
            if (left <= 0)
            {
                cardsGame.Check();
            }
        }
    }
}

/*
 * In-game HUD for the GameControl2 mode. Update copies the coins, best round, current pass row and
 * score into the text fields on every frame instead of waiting for change events.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView2 : View<GameView2>
{

    public Text coinText;
    public Text passCountText;
    public Text bestScoreText;
    public Text scoreText;

    void OnDestroy()
    {
        base.OnDestroy();
    }

    void Start()
    {
        base.Start();
    }

    void Update()
    {
        coinText.text = GameData.Coin.ToString();
        // The best-score field shows the stored best round.
        bestScoreText.text = GameData.BBTMaxRound.ToString();
        passCountText.text = GameControl2.Instance.passRow.ToString();
        scoreText.text = GameControl2.Instance.score.ToString();
    }

    public void Pause()
    {
        View<GamePauseView2>.GetInstance();
    }
}

using UnityEngine;

/// <summary>
/// The river fish part of the run screen, shown from the run's start until a switch to a street or shooting stretch hides it: whether a shot or touched fish is caught
/// (at its chance) and the coins it gives, the coins flying off caught fish and the banner of the bonus round (the fish
/// frenzy) with its length.
/// </summary>
public class GameRunFishUI : MonoBehaviour
{
    // The coin number's template (inactive), and the frenzy banner.
    public GameRunEnemyText m_numberText;
    public GameObject m_crazy;
    public float m_crazyTime = 10f;
    public float m_showTime = 1f;

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // The coins shown for a caught fish pass along with the catch; a touch is at a screen point.
    public bool game_catchFish(int fishId, int coinShow)
    {
        FishConfig config = FishManager.instance.getFishConfigByFishID(fishId);
        return config != null && Random.value < config.catchRate;
    }

    public bool game_catchFish(int fishId, Vector3 screenPos, int coinShow)
    {
        return game_catchFish(fishId, coinShow);
    }

    public int game_getCoinNumberShow(FishConfig config)
    {
        return config.coin;
    }

    public int game_getcoinNumber(FishConfig config)
    {
        return config.coin;
    }

    public void ShowNumberFlying(int number, Vector3 screenPos)
    {
        GameRunTipsUI.ShowTip(m_numberText.gameObject, screenPos, m_showTime).GetComponent<GameRunEnemyText>().init("+" + number);
    }

    public void game_fishCrazyStart()
    {
        m_crazy.SetActive(true);
    }

    public void game_fishCrazyStop()
    {
        m_crazy.SetActive(false);
    }

    public float game_getBullectCrazyTime()
    {
        return m_crazyTime;
    }
}

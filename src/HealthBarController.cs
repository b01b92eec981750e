using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Child layout is fixed: child 0 is the player bar, child 1 the enemy bar, each with the fill
/// Image first and the Text second.
/// </summary>
public class HealthBarController : MonoBehaviour {

    public static HealthBarController hbc;

    private void Awake()
    {
        hbc = this;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void UpdatePlayerHp(int hp, int maxHp)
    {
        transform.GetChild(0).GetChild(1).GetComponent<Text>().text = hp + "/" + maxHp;
        // The cast gives a fractional fill; maxHp of 0 would give a non-finite fill.
        transform.GetChild(0).GetChild(0).GetComponent<Image>().fillAmount = (float)hp / maxHp;
    }

    public void UpdateEnemyHp(int hp, int maxHp)
    {
        transform.GetChild(1).GetChild(1).GetComponent<Text>().text = hp + "/" + maxHp;
        transform.GetChild(1).GetChild(0).GetComponent<Image>().fillAmount = (float)hp / maxHp;
    }
}

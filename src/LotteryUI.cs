/*
 * Runs the lottery screen. Start fills 16 prize slots from the first lottery entry, and each code
 * maps to a bike, an item, or a coin amount. A paid draw starts a coroutine that steps a glow
 * around the slots with short delays. It then shows the slot it stopped on in the centre and
 * grants that prize through GameData. The static isLottering flag and the disabled buttons block
 * another draw until the run ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Lottery screen: spins over the prize items and
/// grants the one it stops on.
/// </summary>
public class LotteryUI : MonoBehaviour
{
    public static LotteryUI instance = null;
    public GameObject glowEffect;
    public GameObject[] item;
    public GameObject resNote;
    public TweenAlpha alphaEffect;
    public UILabel centerLbl;
    public UISprite centerItem;
    public UISprite moveSprite;
    public UIButton Btn1, Btn2, backBtn, storeBtn1, storeBtn2;
    public GameObject centerItems;
    int id;
    LotteryData data;
    void Start()
    {
        instance = this;
        data = LoadData.LotteryList[0];
        for (int i = 0; i < item.Length; i++)
        {
            // The second sprite under each slot holds the prize picture; the coroutine reads the
            // same index back when a draw lands.
            UISprite sprite = item[i].GetComponentsInChildren<UISprite>()[1];
            UILabel label = item[i].GetComponentInChildren<UILabel>();
            label.overflowMethod = UILabel.Overflow.ClampContent;
            // Codes below 10 are bikes, 10 to 19 are items numbered from 0, and 20 or more are
            // coin amounts shown as the count.
            int j = data.item[i];
            if (j < 10)
            {
                sprite.spriteName = "online_car" + j;
                label.text = Language.Get("bike" + j);
            }
            else if (j < 20)
            {
                j -= 10;
                sprite.spriteName = "item" + j;
                label.text = Language.Get("item" + j);
            }
            else
            {
                sprite.spriteName = "coinPack";
                label.text = "x " + j;
            }
        }
        id = 0;
        MoveGlow();
    }
    void MoveGlow()
    {
        glowEffect.transform.position = item[id].transform.position;
    }   
    public static bool isLottering;
    IEnumerator Lottery(int draws)
    {        
        EnableBtns(false);
        centerItems.SetActive(true);
        isLottering = true;
        for (int k = 0; k < draws; k++)
        {         
            AudioController.Play("lotteryStart");
            resNote.SetActive(false);
            // Random.Range with integers excludes the maximum, so a spin moves 30 to 45 slots,
            // about 0.6 to 0.9 seconds.
            int steps = Random.Range(30, 46);
            for (int i = 0; i < steps; i++)
            {
                yield return new WaitForSeconds(0.02f);
                id++;
                // The glow wraps after slot 15, so the item array is indexed as a ring of 16.
                id %= 16;
                MoveGlow();
                // The result effect is rewound partway through the spin so that it plays cleanly
                // when the spin stops.
                if (i == 25)
                {
                    alphaEffect.ResetToBeginning();
                    alphaEffect.GetComponent<TweenRotation>().ResetToBeginning();
                }
            }
            alphaEffect.PlayForward();            
            AudioController.Stop("lotteryStart");
            AudioController.Play("gotLotteryItem");
            resNote.SetActive(true);
            centerLbl.text = item[id].GetComponentInChildren<UILabel>().text;
            centerLbl.gameObject.SetActive(true);
            centerItem.spriteName = item[id].GetComponentsInChildren<UISprite>()[1].spriteName;
            centerItem.GetComponent<TweenScale>().ResetToBeginning();
            centerItem.GetComponent<TweenScale>().PlayForward();
            moveSprite.spriteName = item[id].GetComponentsInChildren<UISprite>()[1].spriteName;
            int j = data.item[id];
            if (j < 10)
            {
                GameData.SetBike(j, true);
            }
            else if (j < 20)
            {
                j -= 10;
                // An item prize passes 10 for item j minus 10; the code 13 gives item 3.
                GameData.SetItemValue(j, 10);
            }
            else
            {
                GameData.SetCoin(j);
            }
            // The one-second pause between draws lets each result be seen during an 11-draw run.
            yield return new WaitForSeconds(1);
        }
        isLottering = false;
        EnableBtns(true);
    }
    public void OnLottery1()
    {
        if (GameData.coin < 10000 || isLottering)
            return;
        // The coroutine runs up to its first wait at once, so isLottering is already true before
        // the coins are charged.
        StartCoroutine(Lottery(1));
        GameData.SetCoin(-10000);
        MainUI.instance.coin.text = GameData.coin.ToString();
    }
    public void OnLottery11()
    {
        if (GameData.coin < 100000 || isLottering)
            return;
        // Eleven draws cost 100000, ten times the single-draw price.
        StartCoroutine(Lottery(11));
        GameData.SetCoin(-100000);
        MainUI.instance.coin.text = GameData.coin.ToString();
    }
    public void EnableBtns(bool flag)
    {
        Btn1.isEnabled = flag;
        Btn2.isEnabled = flag;
        backBtn.isEnabled = flag;
        storeBtn1.isEnabled = flag;
        storeBtn2.isEnabled = flag;
    }
    public void OnFinishMove()
    {        
        // Refreshes the shared coin label, so coins granted by a draw show only when this is
        // called.
        MainUI.instance.coin.text = GameData.coin.ToString();
    }
}

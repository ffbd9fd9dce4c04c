/*
 * Runs the level-skip dialog. When no skips are left the button buys more; otherwise it hides the
 * dialog and spends a skip through Levels. A completed skip purchase adds three and refreshes both
 * texts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class SkipDialog : MonoBehaviour
{
    public Levels mLevels;
    public Text mYouHaveText;
    public Text mButtonText;

    void Start()
    {
        // Purchaser.Initialize must have run earlier so that Instance exists; Purchaser removes
        // this listener at the next scene load.
        Purchaser.Instance.OnPurchase.AddListener(OnPurchase);
    }

    void Update()
    {
    }

    public void OnShow()
    {
        mButtonText.text = mLevels.SkipCount == 0 ? "BUY 3 FOR $0.99" : "UNLOCK";
        mYouHaveText.text = "YOU HAVE: " + mLevels.SkipCount;
    }

    public void OnClickButton()
    {
        // Clicks do nothing unless mLevels reports IsLastLevel.
        if (!mLevels.IsLastLevel)
        {
            return;
        }

        if (mLevels.SkipCount == 0)
        {
            Purchaser.Instance.BuySkip();
        }
        else
        {
            GetComponent<Dialog>().Hide();
            mLevels.SkipLevel();
        }
    }

    private void OnPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id.Equals(Purchaser.PRODUCT_SKIP))
        {
            mLevels.SkipCount += 3;
            OnShow();
        }
    }
}

/*
 * Opens the shop from the end board and from the tower panels, then checks tab styling, gem and
 * item purchases and store product requests. IAPController's pay flag decides whether a store
 * request counts as paid.
 */
using Stores;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void TheBoardOpensTheShopWhichPausesSwitchesTabsAndReloadsTheItemBar()
    {
        Game game = Play.Start(1);
        Assert.Contains("shown: board shoppopup itemshop", game.Do("startwave", "wait 4.5", "shop"));
        // The selected tab's label is 96 and the other is 66, and time stays stopped while the
        // shop is open.
        Assert.Equal((0f, 96, 66, "tabSelected"), (Time.timeScale, game.shop.itemText.fontSize, game.shop.towerText.fontSize, game.shop.itemBtn.image.sprite.name));
        Assert.Contains("shoppopup towershop", game.Run("towertab"));
        Assert.Equal((96, 66, game.shop.selected, "tab"), (game.shop.towerText.fontSize, game.shop.itemText.fontSize, game.shop.towerText.color, game.shop.itemBtn.image.sprite.name));
        Singleton<UserData>.Instance.Gem = 120;
        Assert.Contains("shop: gems 120", game.Run("itemtab"));
        // Buying item0 costs 50 gems, so 120 becomes 70.
        Assert.Contains("shop: gems 70", game.Run("buyitem0"));
        Assert.DoesNotContain("shoppopup", game.Do("closeshop", "moreitem"));
        // Closing the shop restores time, and the item bar shows the bought item as 1 + 1 = 2.
        Assert.Equal((1f, "2"), (Time.timeScale, game.shop.itemList.itemBtn[0].quantity.text));
    }

    [Fact]
    public void AnItemIsBoughtWithEnoughGemsAndExplained()
    {
        Game game = Play.Start();
        Singleton<UserData>.Instance.UserItemData.quantityOfItem[0] = 0;
        // Clearing slot 4's item leaves its description empty instead of reading a missing item.
        game.shop.itemShop.items[4].myItem = null;
        Assert.Contains("shop: gems 100 |  | you own: 0, you own: 1", game.Do("moreitem", "item0"));
        // Two purchases take 100 gems down to 0, and the third is refused, so item0 stays at 2.
        Assert.Contains("shop: gems 0 |  | you own: 2, you own: 1", game.Do("buyitem0", "buyitem0", "buyitem0"));
        Assert.Contains("shop: gems 0 | Item0 use | ", game.Run("infoitem0"));
        Assert.Contains("{\"Gem\":0,", Play.SaveFile);
    }

    [Fact]
    public void ATowerIsAskedOfTheStoreAndTheTabReloadsOnlyWhenPaid()
    {
        Game left = Play.Start();
        left.Do("mainpoint", "main2");
        // A second Game is opened so the test can check that only the shop being used reloads.
        Game game = new Game();
        Assert.Contains("towers owned locked", game.Do("mainpoint", "main2"));
        // Unpaid, the request only records the product id, and the tower stays locked.
        Assert.Contains("towers owned locked", game.Run("buytower1"));
        Assert.Equal("tower1", IAPController.m_Instance.askedProductID);
        Singleton<UserData>.Instance.pTowerData[1] = true;
        try
        {
            IAPController.m_Instance.pay = true;
            Assert.Contains("towers owned owned", game.Run("buytower1"));
        }
        finally
        {
            // Reset in finally so later tests get an unpaid store even if the assertion fails.
            IAPController.m_Instance.pay = false;
        }
        // Main2 is now owned, so it shows notEnough instead of lock, because its cost of 150 is
        // above the 100 gold.
        Assert.Contains("panel: main1:100:origin main2:150:notEnough", game.Run("closeshop"));
        Assert.False(left.shop.towerShop.itemSlot[1].unlocked.activeSelf);
    }

    [Fact]
    public void GemsAreAskedOfTheStoreWhichAnswersUnpaid()
    {
        Game game = Play.Start();
        Assert.Contains("shop: gems 100 | 500 gems", game.Do("mainpoint", "main2", "gemtab", "buygem0"));
        // The store is unpaid, so gems stay at 100.
        Assert.Equal("gems500", IAPController.m_Instance.askedProductID);
    }
}

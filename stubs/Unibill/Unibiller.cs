// Stand-in for the Unibill in-app purchase library and the app store behind it, which can't be
// had here. Every purchase answers unpaid unless a test's own call to AnswerPaid says paid.
// The store's items are read from the game's unibillInventory.txt, one item id a line.
using System;
using System.IO;
using System.Linq;

public class PurchasableItem
{
    public string Id { get; }
    public PurchasableItem(string id) { Id = id; }
}

public static class Unibiller
{
    static bool paid;

    public static PurchasableItem[] AllPurchasableItems { get; private set; } = new PurchasableItem[0];
    public static event Action<PurchasableItem> onPurchaseComplete;
    public static event Action<PurchasableItem> onPurchaseFailed;

    /// <summary>A test's own call: whether the store answers purchases as paid.</summary>
    public static void AnswerPaid(bool value) => paid = value;

    public static void Initialise()
    {
        onPurchaseComplete = null;
        onPurchaseFailed = null;
        AllPurchasableItems = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "unibillInventory.txt"))
            .Where(l => l.Trim().Length > 0).Select(l => new PurchasableItem(l.Trim())).ToArray();
    }

    public static void initiatePurchase(PurchasableItem item)
    {
        if (paid) onPurchaseComplete?.Invoke(item);
        else onPurchaseFailed?.Invoke(item);
    }
}

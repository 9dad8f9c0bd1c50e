using UnityEngine;

public class ShopAgent {
    
    private static ShopAgent instance;
    
    public ShopAgent() {}
    
    public static ShopAgent Instance {
        get {
            if(instance == null) {
                instance = new ShopAgent();
            }
            return instance;
        }
    }
    
    public bool Loading {get; private set;}
    
    private IAPItem[] items;
    
    /// <summary>
    /// Keeps the caller's array and sets every item's price to the same value in place.
    /// </summary>
    public void Initialize(IAPItem[] availableItems) {
        items = availableItems;
        foreach(IAPItem a in availableItems) {
            a.price = "25";
        }
    }
    
    public IAPItem[] Items {
        get {
            return items;
        }
    }
    
    // Stands in for the app store's billing: a purchase goes through only once a test sets Paid.
    public bool Paid {get; set;}
    
    /// <summary>
    /// The id is ignored, so every item succeeds or fails together depending only on Paid.
    /// </summary>
    public bool Purchase(string id) {
                                    return Paid;
    }
}

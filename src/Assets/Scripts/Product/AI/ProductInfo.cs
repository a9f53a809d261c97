/// <summary>
/// Plain data holder for a product's type, the gem types it takes and its price, each exposed
/// through an unchecked get/set property.
/// </summary>
public class ProductInfo
{
    private PRODUCT_TYPE type;
    private GEM_TYPE[] gems;
    private int price;

    public PRODUCT_TYPE Type {
        get {
            return this.type;
        }
        set {
            this.type= value ;
        }
    }

    public GEM_TYPE[] Gems {
        get {
            return this.gems;
        }
        set {
            this.gems= value ;
        }
    }

    public int Price {
        get {
            return this.price;
        }
        set {
            this.price= value ;
        }
    }
}

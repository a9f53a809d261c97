/*
 * Connects product prefabs to the serving AI. ScanProducts builds a ProductInfo for each of the
 * first unlocked prefabs and hands the list to the AI. GetNextProduct collects the gem types held
 * in the chest, asks the AI for a product, and maps the product's type back to a prefab.
 */
using UnityEngine;

public class ProductServant
{
    private IProductServingAI ai = new FriendlyProductServingAI();

    public void ScanProducts()
    {
        // Limited by both the player's unlocked count and the prefab count, so indexing the prefab
        // array stays in range.
        int length = Mathf.Min(Managers.Player.ProductsAvailable, Managers.Prefabs.productPrefabs.Length);
        ProductInfo[] availableProducts = new ProductInfo[length];
        for (int i = 0; i < length; i++)
        {
            availableProducts[i] = MakeInfo(Managers.Prefabs.productPrefabs[i]);
        }
        ai.SetAvailableProducts(availableProducts);
    }

    private ProductInfo MakeInfo(GameObject productPrefab)
    {
        // A temporary instance is read for its price, type and slot gem types, then destroyed.
        GameObject go = (GameObject)Object.Instantiate(productPrefab);
        ProductInfo info = new ProductInfo();
        info.Price = go.GetComponent<Product>().price;
        info.Type = go.GetComponent<Product>().type;
        SlotScript[] slots = go.GetComponentsInChildren<SlotScript>();
        GEM_TYPE[] gems = new GEM_TYPE[slots.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            gems[i] = slots[i].type;
        }
        info.Gems = gems;
        Object.Destroy(go);
        return info;
    }

    public GameObject GetNextProduct()
    {
        ProductInfo info = ai.GetNextProduct(GetAvailableGems());
        return GetProductPrefabOfType(info.Type);
    }

    private GEM_TYPE[] GetAvailableGems()
    {
        GemScript[] gems = Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().GetAllGems();
        GEM_TYPE[] gemTypes = new GEM_TYPE[gems.Length];
        for (int i = 0; i < gems.Length; i++)
        {
            gemTypes[i] = gems[i].type;
        }
        return gemTypes;
    }

    /// <summary>
    /// Returns the first prefab whose Product type matches; if none does, it logs an error and
    /// returns null.
    /// </summary>
    private GameObject GetProductPrefabOfType(PRODUCT_TYPE type)
    {
        foreach (GameObject productPrefab in Managers.Prefabs.productPrefabs)
        {
            if (productPrefab.GetComponent<Product>().type == type)
            {
                return productPrefab;
            }
        }
        Debug.LogError("No ProductPrefab of PRODUCT_TYPE: " + type);
        return null;
    }
}

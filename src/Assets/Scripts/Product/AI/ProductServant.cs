using UnityEngine;

public class ProductServant
{
    private IProductServingAI ai = new FriendlyProductServingAI();

    public void ScanProducts()
    {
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
        GameObject go = (GameObject)Object.Instantiate(productPrefab);
        ProductInfo info = new ProductInfo();
        info.Price = go.GetComponent<Product>().price;
        info.Type = go.GetComponent<Product>().type;
        SlotScript[] componentsInChildren = go.GetComponentsInChildren<SlotScript>();
        GEM_TYPE[] gems = new GEM_TYPE[componentsInChildren.Length];
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            gems[i] = componentsInChildren[i].type;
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
        GemScript[] gemScriptArray = Managers.Objects.ChestManager.ChestJewelery.GetComponent<Chest>().GetAllGems();
        GEM_TYPE[] gem_typeArray = new GEM_TYPE[gemScriptArray.Length];
        for (int i = 0; i < gemScriptArray.Length; i++)
        {
            gem_typeArray[i] = gemScriptArray[i].type;
        }
        return gem_typeArray;
    }

    private GameObject GetProductPrefabOfType(PRODUCT_TYPE type)
    {
        foreach (GameObject obj2 in Managers.Prefabs.productPrefabs)
        {
            if (obj2.GetComponent<Product>().type == type)
            {
                return obj2;
            }
        }
        Debug.LogError("No ProductPrefab of PRODUCT_TYPE: " + type);
        return null;
    }
}

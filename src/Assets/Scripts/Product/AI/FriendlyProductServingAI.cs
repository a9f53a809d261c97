using System;
using System.Collections.Generic;

public class FriendlyProductServingAI : IProductServingAI
{
    private const double RANDOM_PRODUCT_PROBABILITY = 0.1666;
    private ProductInfo[] availableProducts;
    private Random random = new Random();
    private IDictionary<int, IList<ProductInfo>> sortedProducts = new Dictionary<int, IList<ProductInfo>>();

    public void SetAvailableProducts(ProductInfo[] availableProducts)
    {
        this.availableProducts = availableProducts;
    }

    public ProductInfo GetNextProduct(GEM_TYPE[] availableGems)
    {
        if ((this.availableProducts == null) || (availableGems == null))
        {
            return null;
        }
        this.SortProduct(availableGems);
        return this.ChooseProduct();
    }

    private void SortProduct(GEM_TYPE[] availableGems)
    {
        this.sortedProducts.Clear();
        foreach (ProductInfo info in this.availableProducts)
        {
            int missingGemsCount = this.GetMissingGemsCount(info, availableGems);
            IList<ProductInfo> list;
            if (this.sortedProducts.TryGetValue(missingGemsCount, out list))
            {
                list.Add(info);
            }
            else
            {
                list = new List<ProductInfo>();
                list.Add(info);
                this.sortedProducts.Add(missingGemsCount, list);
            }
        }
    }

    private int GetMissingGemsCount(ProductInfo product, GEM_TYPE[] availableGems)
    {
        int num = 0;
        IList<GEM_TYPE> source = MakeList<GEM_TYPE>(availableGems);
        foreach (GEM_TYPE gem_type in product.Gems)
        {
            if (source.Contains(gem_type))
            {
                source.Remove(gem_type);
            }
            else
            {
                num++;
            }
        }
        return num;
    }

    private IList<T> MakeList<T>(T[] array)
    {
        IList<T> list = new List<T>();
        foreach (T local in array)
        {
            list.Add(local);
        }
        return list;
    }

    private ProductInfo ChooseProduct()
    {
        double num = this.random.NextDouble();
        if (((double) num) <= RANDOM_PRODUCT_PROBABILITY)
        {
            if (Managers.Objects.DayCounter.Day > 1)
            {
                return this.GetRandomProduct();
            }
            return this.GetGemWeightedRandomOfLowestMissingProducts();
        }
        return this.GetGemWeightedRandomOfLowestMissingProducts();
    }

    private ProductInfo GetRandomProduct()
    {
        int index = this.random.Next(this.availableProducts.Length);
        return this.availableProducts[index];
    }

    private ProductInfo GetGemWeightedRandomOfLowestMissingProducts()
    {
        IList<ProductInfo> lowestMissingProductList = this.GetLowestMissingProductList();
        int num = 0;
        foreach (ProductInfo info in lowestMissingProductList)
        {
            num += info.Gems.Length;
        }
        int num2 = 0;
        ProductInfo[] infoArray = new ProductInfo[num];
        foreach (ProductInfo info in lowestMissingProductList)
        {
            for (int k = 0; k < info.Gems.Length; k++)
            {
                infoArray[num2] = info;
                num2++;
            }
        }
        int num4 = this.random.Next(num);
        return infoArray[num4];
    }

    private IList<ProductInfo> GetLowestMissingProductList()
    {
        int key = 0;
        IList<ProductInfo> list;
        while (!this.sortedProducts.TryGetValue(key, out list))
        {
            key++;
        }
        return list;
    }
}

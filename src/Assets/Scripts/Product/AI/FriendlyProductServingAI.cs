/*
 * Chooses the next product to serve based on how many of its gems the player currently lacks. Each
 * call regroups the available products by their missing-gem count. Usually it then picks from the
 * group with the fewest missing gems, weighting each product by its gem count. After day one,
 * there is about a one-in-six chance it instead picks any product uniformly. SetAvailableProducts
 * must be called first; otherwise GetNextProduct returns null.
 */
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
        // Cleared on each call so the groups reflect only the gems passed in this time.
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

    /// <summary>
    /// Counts a product's gems that cannot be matched one-to-one with the available gems; each
    /// match uses up a separate gem, so needing two reds with one red available leaves one missing.
    /// </summary>
    private int GetMissingGemsCount(ProductInfo product, GEM_TYPE[] availableGems)
    {
        int missingGemsCount = 0;
        IList<GEM_TYPE> remainingGems = MakeList<GEM_TYPE>(availableGems);
        foreach (GEM_TYPE gem in product.Gems)
        {
            if (remainingGems.Contains(gem))
            {
                remainingGems.Remove(gem);
            }
            else
            {
                missingGemsCount++;
            }
        }
        return missingGemsCount;
    }

    private IList<T> MakeList<T>(T[] array)
    {
        IList<T> list = new List<T>();
        foreach (T item in array)
        {
            list.Add(item);
        }
        return list;
    }

    private ProductInfo ChooseProduct()
    {
        // On day one the random branch falls back to the weighted choice, so only later days can
        // serve a product unrelated to the current gems.
        if (this.random.NextDouble() <= RANDOM_PRODUCT_PROBABILITY)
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
        int gemsCount = 0;
        foreach (ProductInfo info in lowestMissingProductList)
        {
            gemsCount += info.Gems.Length;
        }
        int index = 0;
        // Each product fills as many slots as it has gems, so products with 2 and 3 gems get 2/5
        // and 3/5 odds.
        ProductInfo[] weightedProducts = new ProductInfo[gemsCount];
        foreach (ProductInfo info in lowestMissingProductList)
        {
            for (int k = 0; k < info.Gems.Length; k++)
            {
                weightedProducts[index] = info;
                index++;
            }
        }
        return weightedProducts[this.random.Next(gemsCount)];
    }

    private IList<ProductInfo> GetLowestMissingProductList()
    {
        int key = 0;
        IList<ProductInfo> list;
        // Scans upward from 0 missing gems to the smallest key present in the grouping.
        while (!this.sortedProducts.TryGetValue(key, out list))
        {
            key++;
        }
        return list;
    }
}

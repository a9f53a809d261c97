/*
 * Holds at most one product object and raises PlaceFilled or PlaceEmptied when the Product
 * property is set or cleared.
 */
using UnityEngine;

public class ProductPlace : MonoBehaviour
{
    private GameObject product;

    public GameObject Product {
        get {
            return product;
        }
        set {
            // Clearing passes the previous product to PlaceEmptied, which is null if the place was
            // already empty.
            if (value == null) {
                GameObject lastProduct = product;
                product = null;
                if (PlaceEmptied != null) {
                    PlaceEmptied(lastProduct);
                }
                return;
            }
            // Assigning over an existing product replaces it without raising PlaceEmptied.
            product = value;
            if (PlaceFilled != null) {
                PlaceFilled(product);
            }
        }
    }

    public bool Empty {
        get {
            return product == null;
        }
    }

    public delegate void PlaceHandler(GameObject product);

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "productGizmo.png");
    }

    public event PlaceHandler PlaceEmptied;
    public event PlaceHandler PlaceFilled;
}

// Stand-in for the store's in-app billing: every purchase answers unpaid. Only a test may set paid.
using UnityEngine;

public static class Store
{
    public static bool paid;

    public static bool Purchase(string product)
    {
        Debug.Log("Store: purchase " + product + (paid ? " paid" : " unpaid"));
        return paid;
    }
}

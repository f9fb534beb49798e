// Stand-in for the ads service (Addme): an ad is never shown.
using UnityEngine;

public class Addme
{
    public static readonly Addme me = new Addme();
    public void Show_Add() => Debug.Log("Addme: no ad shown");
}

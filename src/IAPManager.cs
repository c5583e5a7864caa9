/*
 * Lists the store's products and finds one by its definition id, null when none matches; Awake
 * publishes the latest instance.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>The in-app products that the store lists.</summary>
public class IAPManager : MonoBehaviour
{
	public static IAPManager	Instance;
	public Product[]			Products;

	//----
	void Awake( )
	{
		Instance	= this;
	}

	//----
	public Product GetProduct( string id )
	{
		return Array.Find( Products, p => p.definition.id == id );
	}
}

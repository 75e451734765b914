/*
 * Keeps a static registry of collectible components grouped by component type, filled as objects
 * start and read back by type. AddType must run for a type before objects start, since Start only
 * joins lists whose keys already exist, and GetAllCollectiblesOfType then maps each registered
 * object to its component of that type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IXDENIACollectibleComponent : IXDENIABehaviour
{
	//define all here, for easier checking
	public enum CollectibleID 
	{
		Gear,
		Belt,
		Rope
	}
	
	static Dictionary<Type, List<IXDENIACollectibleComponent>> collectibleListsByType;
	static IXDENIACollectibleComponent()
	{
		collectibleListsByType = new Dictionary<Type, List<IXDENIACollectibleComponent>>();
	}
	
	public static void AddType<T>()
	{
		// Calling this again for the same type replaces the list, dropping objects already
		// registered under it.
		collectibleListsByType[typeof(T)] = new List<IXDENIACollectibleComponent>();
	}

	void Start()
	{
		//list the types available
		List<Type> allCollectibleTypes = new List<Type>(collectibleListsByType.Keys);
		
		//find all types that have this object
		List<Type> results = allCollectibleTypes.FindAll
        (
			delegate (Type type)
			{			
				return GetComponent(type) != null;
			}
        );
		
		//add self to each type list
		results.ForEach(delegate (Type type) { collectibleListsByType[type].Add(this); });
	}

	public static List<T> GetAllCollectiblesOfType<T>()
	{
		if (!collectibleListsByType.ContainsKey(typeof(T)))
		  throw new UnityException("Type " + typeof(T) + " was not added with AddType()");

		return collectibleListsByType[typeof(T)].ConvertAll(x => x.GetComponent<T>());
	}
}

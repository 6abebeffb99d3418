/*
 * Data holders for the grid object generator: ObjectGeneratorData is one cell of its flat list,
 * holding the symbol placed there ('-' while free), and the raw-data classes describe a symbol,
 * its neighbour masks, the blocking symbols and its chance.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectGeneratorData
{
	public int x;
	public int y;
	public char id;
	public ObjectGeneratorData(int x, int y, char id)
	{
		this.x = x;
		this.y = y;
		this.id = id;
	}
}

public class ObjectSymbolRawData
{
	public char symbol;
	/// <summary>
	/// Cast to int and used as the inclusive minimum and exclusive maximum count, so (1,4) places 1
	/// to 3.
	/// </summary>
	public Vector2 vals;
	public List<int[,]> bitMasks;
	public char[] maskID; 
	/// <summary>
	/// Compared with UnityEngine.Random.value, so 1 always fires.
	/// </summary>
	public float chance;

	public bool isGlobal;
	public int globalVals;

	public ObjectSymbolRawData (char symbol, Vector2 vals, List<int[,]> bitMasks, char[] maskID, float chance, bool isGlobal = false, int globalVals = 0)
	{
		this.symbol = symbol;
		this.vals = vals;
		this.bitMasks = bitMasks;
		this.maskID = maskID;
		this.chance = chance;
		this.isGlobal = isGlobal;
		this.globalVals = globalVals;
	}
}

public class ObjectSymbolSingleRawData
{
    public char symbol;
    public List<int[,]> bitMasks;
    public char[] maskID;
    public float chance;

    public ObjectSymbolSingleRawData(char symbol, List<int[,]> bitMasks, char[] maskID, float chance)
    {
        this.symbol = symbol;
        this.bitMasks = bitMasks;
        this.maskID = maskID;
        this.chance = chance;
   
    }
}

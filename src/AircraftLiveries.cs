/*
 * Serializable aircraft livery data: store product id, company code, icon, flag, selection and
 * purchase state, and a set of texture entries. Each texture entry names a target object and
 * material slot, and new entries default to a night texture.
 */
using System;
using UnityEngine;

[Serializable]
public class livery
{
    public string @object;
    public int materialIndex;
    public bool nightTexture;
    public Texture texture;
    public livery()
    {
        @object = string.Empty;
        nightTexture = true;
    }
}


[Serializable]
public class AircraftLiveries : MonoBehaviour
{
    public string productID;
    public int CompanyCode;
    public Texture2D Icon;
    public Texture Flag;
    public bool Selected;
    public bool Buyed;
    public string Name;
    public string ICAO;
    public livery[] Textures;
    public AircraftLiveries()
    {
        productID = string.Empty;
        Name = string.Empty;
        ICAO = string.Empty;
    }
    
    public virtual void Main()
    {
    }
}

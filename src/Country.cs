/*
 * Plain data holder pairing a country name with its telephone prefix.
 */
using UnityEngine;

public class Country
{
    public string name;
    public string tel_prefix;

    public Country(string name, string tel_prefix)
    {
        this.name = name;
        this.tel_prefix = tel_prefix;
    }
}

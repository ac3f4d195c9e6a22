using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class ObjectDictionary : UnityDictionary<string>
{
    //**
    // Holds our serialized List of "ObjectKvp" objects, which exposes a string for the
    // "Value" key/value pair.
    //
    public List<ObjectKvp> values;

    //**
    // The setter and getter for our Key/Value pair list, "KeyValuePairs". These convert
    // from and to our serialized objects as necessary.
    //
    protected override List<UnityKeyValuePair<string, string>> KeyValuePairs
    {
        get
        {
            // A missing list is created on first read, so the getter never iterates a null list.
            if (ReferenceEquals(this.values, null))
                this.values = new List<ObjectKvp>();

            // Each read builds a new list, so editing the returned pairs does not change values
            // unless they are assigned back.
            List<UnityKeyValuePair<string, string>> pairs = new List<UnityKeyValuePair<string, string>>();

            foreach (ObjectKvp pair in this.values)
            {
                pairs.Add(this.ConvertOkvp(pair));
            }

            return pairs;
        }
        set
        {
            // Assigning null clears the stored pairs instead of throwing.
            if (ReferenceEquals(value, null))
            {
                this.values = new List<ObjectKvp>();
                return;
            }

            // Pairs are appended to the existing entries, not swapped in, so values must already
            // exist when a non-null list is assigned.
            foreach (UnityKeyValuePair<string, string> pair in value)
            {
                this.values.Add(this.ConvertUkvp(pair));
            }
        }
    }

    //**
    // A function which converts UnityKeyValue objects to ObjectKvp objects. This is 
    // necessary as a different serialized object is required for each value type of our
    // dictionary.
    //
    // ukvp - the pair to be converted.
    //
    // Returns the converted pair.
    public ObjectKvp ConvertUkvp(UnityKeyValuePair<string, string> ukvp)
    {
        return new ObjectKvp(ukvp.Key, ukvp.Value);
    }

    //**
    // A function which converts ObjectKvp objects to UnityKeyValue objects. This is 
    // necessary as a different serialized object is required for each value type of our
    // dictionary.
    //
    // okvp - the pair to be converted.
    //
    // Returns the converted pair.
    public UnityKeyValuePair<string, string> ConvertOkvp(ObjectKvp okvp)
    {
        return new UnityKeyValuePair<string, string>(okvp.Key, okvp.Value);
    }

    //**
    // Sets the value in the Key/Value pair list serialized by the serializer. Used both in
    // setting and deleting values, based on whether "v" exists or not.
    //
    // k - the key string.
    // v - the value string.
    //
    protected override void SetKeyValuePair(string k, string v)
    {
        // Only the first pair with a matching key is affected; keys are compared with string
        // equality.
        int index = values.FindIndex(x => x.Key == k);

        // A null v with no matching key still appends a pair holding a null value.
        if (index == -1)
        {
            values.Add(new ObjectKvp(k, v));
        }
        else if (v == null)
        {
            values.RemoveAt(index);
        }
        else
        {
            // The matching pair is replaced with a new object rather than updated in place.
            values[index] = new ObjectKvp(k, v);
        }
    }
}
//****
// Defines the ObjectKvp class, which can be serialized/deserialized by the serializer
// provided in the UnityDictionary package.
//
// This object contains fields for storing the Key (string) and Value (string) types, 
// from a Key/Value pair in a Dictionary.
//
[Serializable]
public sealed class ObjectKvp : UnityNameValuePair<string>
{
    //***
    // The backing field for the value of the Key/Value pair.
    //
    public string value;

    //**
    // Constructor for ObjectKvp, accepting kvp Key and Value parameters and passing them
    // into the base class' constructor for serialization.
    //
    public ObjectKvp(string key, string value) : base(key, value) { }

    //**
    // Getter and Setter for the Value of the Key/Value pair object.
    //
    public override string Value
    {
        get { return this.value; }
        set { this.value = value; }
    }
}

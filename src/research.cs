/*
 * Stores a research key and integer value only in BSF-encoded string form, encoding on every set
 * and decoding on every get.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class research
{
    private string _key;
    private string _val;
    public string key
    {
        get
        {
            return AssemblyCSharp.Scripts.Common.BSF.Decode(_key);
        }
        set
        {
            _key = AssemblyCSharp.Scripts.Common.BSF.Encode(value);
        }
    }

    public int val
    {
        get
        {
            // Round-trips through the integer's string form; Convert.ToInt32 throws
            // FormatException if the decoded text is not numeric.
            return Convert.ToInt32(AssemblyCSharp.Scripts.Common.BSF.Decode(_val));
        }
        set
        {
            _val = AssemblyCSharp.Scripts.Common.BSF.Encode(value.ToString());
        }
    }

    public research(string key, int val)
    {
        this.key = key;
        this.val = val;
    }
}

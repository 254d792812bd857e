/*
 * Reads a string value from the Windows registry under a path built from a root hive name and
 * three subkey names; the default constructor points at HKEY_LOCAL_MACHINE\SOFTWARE\R-core\R.
 */
using System;
using Microsoft.Win32;

public class CRegAccess
{
    private String rootKey;
    private String subKey;
    private String sectKey;
    private String sectSubKey;
    private String Key;

    private String keyName;

    public CRegAccess()
    {
        rootKey = "HKEY_LOCAL_MACHINE";
        subKey = "SOFTWARE";
        sectKey = "R-core";
        sectSubKey = "R";
        Key = "";
    }

    public CRegAccess(String rKey, String sKey, String secKey, String secSubKey)
    {
        rootKey = rKey;
        subKey = sKey;
        sectKey = secKey;
        sectSubKey = secSubKey;
        keyName = rKey + @"\" + sKey + @"\" + secKey + @"\" + secSubKey;
    }

    public String GetValue(String varkey)
    {
      
        Key = varkey;
        String getResult = "";


        // Returns an empty string without reading when any path part or the value name is empty;
        // Registry.GetValue returns its third argument when the named value is missing.
        if (!String.IsNullOrEmpty(rootKey) && !String.IsNullOrEmpty(subKey) &&
            !String.IsNullOrEmpty(sectKey) && !String.IsNullOrEmpty(sectSubKey) &&
            !String.IsNullOrEmpty(Key))
        {
            keyName = rootKey + @"\" + subKey + @"\" + sectKey + @"\" + sectSubKey;
            getResult = (string)Registry.GetValue(keyName, Key, "");
   
        }
        return getResult;
    }

    public void SetKey(String strKey)
    {
        Key = strKey;
    }
}

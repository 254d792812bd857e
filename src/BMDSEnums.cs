using System;

namespace BMDS20
{
    /// <summary>
    /// Bit set of the problems found in a file name or path.
    /// </summary>
    [Flags]
    public enum eErrors
    {
        None = 0,
        FileNotFound_err = 1,
        FileEmpty_err = 2,
        Exception_err = 4,
        IllegalChar_err = 8,
        space = 16,
        bmdsLenOver_Err = 32,
        maxLenOver_Err = 64,
        DirectoryNotFound_err = 128,
        PathTooLongException_err = 256,
        IOException_err = 512,
        UnauthorizedAccess_err = 1024
    }

    /// <summary>
    /// Kinds of files the program reads and writes; each maps to a folder setting.
    /// </summary>
    [Flags]
    public enum eFileTypes : short
    {
        dFile = 1,
        daxFile = 2,
        emfFile = 4,
        oo2File = 8,
        optFile = 16,
        orgFile = 32,
        outFile = 64,
        pltFile = 128,
        ssnFile = 256,
        tempFile = 512,
        tenFile = 1024,
        tumFile = 2048
    }

    /// <summary>
    /// Whether the user is told about an over-long file name.
    /// </summary>
    public enum RegError { no = 0, yes = 1 }

    /// <summary>
    /// Slots of an option's attributes, in the order varInfo's constructor reads them. ID and
    /// XMLColID both carry the option code; Location comes last.
    /// </summary>
    public enum VarNdx
    {
        Caption = 0,
        Value = 1,
        ID = 2,
        XMLColID = 2,
        DataType = 3,
        Selected = 4,
        SelectOpt = 5,
        State = 6,
        Location = 8
    }
}

/*
 * Stores six values of one type in an array, one slot per eOutVar member, and each property reads
 * or writes the slot at its member's position in the enum. Both constructors size the array from
 * the enum's member count.
 */
using System;

namespace BMDS20 {

   public class COutVars <T> {

    public COutVars() {
        aOutVars = new T[Enum.GetValues(typeof(eOutVar)).Length];
    }

    /// <summary>
    /// Values fill slots in enum order. Passing three values sets Desc, Value and DataType and
    /// leaves the rest at default(T). Passing more than six throws IndexOutOfRangeException.
    /// </summary>
    public COutVars(params T[]  asOuts) {
        aOutVars = new T[Enum.GetValues(typeof(eOutVar)).Length];
        for (int i=0;i<asOuts.Length;i++) {
        aOutVars[i] = asOuts[i];
     }
    }

    T[] aOutVars;

    #region Nested type: eOutVar

    /// <summary>
    /// Member order fixes the array indices, so reordering members changes which constructor
    /// argument lands in which property.
    /// </summary>
    public enum eOutVar {
        Desc, Value, DataType, CodeName, Marks, ForExport
    }

    #endregion

    #region Property members

    public T Desc {
        get {
            return aOutVars[(int)eOutVar.Desc];
        }
        set {
            aOutVars[(int)eOutVar.Desc] = value;
        }
    }

    public T Value {
        get {
            return aOutVars[(int)eOutVar.Value];
        }
        set {
            aOutVars[(int)eOutVar.Value] = value;
        }
    }

    public T DataType {
        get {
            return aOutVars[(int)eOutVar.DataType];
        }
        set {
            aOutVars[(int)eOutVar.DataType] = value;
        }
    }

    public T CodeName {
        get {
            return aOutVars[(int)eOutVar.CodeName];
        }
        set {
            aOutVars[(int)eOutVar.CodeName] = value;
        }
    }

    public T Marks {
        get {
            return aOutVars[(int)eOutVar.Marks];
        }
        set {
            aOutVars[(int)eOutVar.Marks] = value;
        }
    }

    public T ForExport {
        get {
            return aOutVars[(int)eOutVar.ForExport];
        }
        set {
            aOutVars[(int)eOutVar.ForExport] = value;
        }
    }

    #endregion

}

}

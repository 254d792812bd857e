namespace BMDS20
{
    /// <summary>
    /// Default value, data type and state of one option, as read from SysData\Defaults.xml; the
    /// option windows keep them to reset their controls to the defaults.
    /// </summary>
    public class CDatInfo
    {
        public string dValue;
        public string dType;
        public string dState;

        public CDatInfo(string sValue, string sType, string sState)
        {
            dValue = sValue;
            dType = sType;
            dState = sState;
        }
    }
}

namespace BMDS20
{
    // IN PROGRESS (issue 5): Transform Column dialog; being written.
    public class TransForm : BMDS.BMDSForm
    {
        public bool InitVariables(ref DataGridViewCanRecoverOldValue dgv, int nColumn)
        {
            return false;
        }
    }
}

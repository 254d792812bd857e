using System.Collections.Generic;

namespace BMDS20
{
    // IN PROGRESS (issue 6): writes changed options into a session's other option files.
    public class CchgColAssignment
    {
        public CchgColAssignment(CcolAssignment modified, List<CsessionItem> sessionItems, CsessionItem current)
        {
        }

        public List<string> implementChanges2OptionFiles()
        {
            return new List<string>();
        }
    }
}

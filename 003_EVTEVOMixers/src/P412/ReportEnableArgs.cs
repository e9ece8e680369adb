/*
 * Carries an addressee and an enable flag for report enabling; callers set it, because nothing
 * here builds it from a P412Message.
 */
namespace EVTEVO.Mixers.P412
{
    public class ReportEnableArgs
    {
        public PC_Ext Addressee { get; set; }

        public bool Enable { get; set; }

        public ReportEnableArgs(PC_Ext addressee, bool enable)
        {
            this.Addressee = addressee;
            this.Enable = enable;
        }

        public ReportEnableArgs()
        {
        }
    }
}

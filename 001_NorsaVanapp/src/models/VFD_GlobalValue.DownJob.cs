/*
 * Declares three ordered job stages, START=0, DATA=1 and DONE=2.
 */
namespace NorsaVan.app.models
{
    public partial class VFD_GlobalValue
    {
        public enum DOWN_JOB
        {
            START = 0,
            DATA,
            DONE
        };
    }
}

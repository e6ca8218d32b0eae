/*
 * Holds mutable static values that any code in the process can read and overwrite.
 */
namespace NorsaVan.app.models
{
    public partial class VFD_GlobalValue
    {
        /// <summary>
        /// Starts at -1, while the string fields below stay null until assigned.
        /// </summary>
        public static int KeyPadbtnID = -1;
        public static string Model_ID;
        public static string ControlModeID;
        public static string DB_Model_ID;
        public static string DB_LCID;
        public static string DB_ControlModeID;
    }
}

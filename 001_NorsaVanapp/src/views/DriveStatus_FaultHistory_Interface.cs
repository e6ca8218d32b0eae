/*
 * Drive status and fault trace arrive as typed lists, while fault history arrives as an untyped
 * object.
 */
using NorsaVan.app.models;
using System.Collections.Generic;

namespace NorsaVan.app.views
{
    interface DriveStatus_FaultHistory_Interface
    {
        void SetDriveStatus(List<VFD_DataStructure.DriveStatus> info);
        void SetFaultHistory(object info);
        void SetFaultTrace(List<VFD_DataStructure.FaultTrace> info);
    }
}

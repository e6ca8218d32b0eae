/*
 * One setter receives a typed list of detection methods, and two receive untyped objects.
 */
using NorsaVan.app.models;
using System.Collections.Generic;

namespace NorsaVan.app.views
{
    interface Configuration_Interface
    {
        void SetAutoDetectMethod(List<VFD_DataStructure.Method> method_status);
        void SetAutoDetectInfo(object info);
        void SetManuSettingInfo(object info);
    }
}

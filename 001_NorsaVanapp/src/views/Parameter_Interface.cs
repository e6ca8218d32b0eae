/*
 * A single setter delivers parameter information as an untyped object.
 */
namespace NorsaVan.app.views
{
    interface Parameter_Interface
    {
        void SetParameterInfo(object info);
    }
}

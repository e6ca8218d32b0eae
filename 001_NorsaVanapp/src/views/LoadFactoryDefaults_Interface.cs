/*
 * A single setter delivers factory-default loading information as an untyped object.
 */
namespace NorsaVan.app.views
{
    interface LoadFactoryDefaults_Interface
    {
        void SetLoadFactoryDefaultInfo(object info);
    }
}

/*
 * Three setters hand untyped objects in, so implementers must cast them before use.
 */
namespace NorsaVan.app.views
{
    interface AutoTune_Interface
    {
        void SetOutputData(object info);
        void SetStatusData(object info);
        void SetAutoTuneInfo(object infos);
    }
}

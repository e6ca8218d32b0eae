using VFD_API;
using vfd.app.views;
using vfd.app.models;
using NorsaVan.app.models;

namespace vfd.app.models
{
    /// <summary>
    /// VFD API之Singleton
    /// </summary>
    public class VFDAPIService
    {
        /// <summary>
        /// VFD API之Singleton
        /// </summary>
        private static VFDService _inst = null;

        /// <summary>
        /// 建構子
        /// </summary>
        private VFDAPIService()
        {
        }

        /// <summary>
        /// 取得VFD API之Singleton
        /// </summary>
        /// <returns>VFD API之Singleton</returns>
        public static VFDService GetInst()
        {
            // Lazy creation without locking, so two threads calling this at once could each create
            // an instance.
            if (null == _inst)
            {
                _inst = new VFDService();
            }
            return _inst;
        }
        
    }
}

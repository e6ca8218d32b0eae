/*
 * Lists the drive's factory-reset modes and runs the chosen one, reporting the outcome to a
 * registered view. GetRestoreListLayout wraps each mode name from the communication layer in a
 * RestoreList. SetRestoreMode passes that item's value back to LoadFactoryDefault and reports
 * "Complete" or "Error", with Progress 0 in both cases. The view is held in a static field, so
 * SetLoadFactoryDefaultCallback must be called first.
 */
using System;
using System.Collections.Generic;
using NorsaVan.app.models;
using NorsaVan.app.views;

namespace NorsaVan.app.controllers
{
    class LoadFactoryDefaults_API
    {
        private VFD_Communication myCommunication = new VFD_Communication();
        private static LoadFactoryDefaults_Interface _UIinterface;
        
        public void Init()
        {
            
        }
        public void SetLoadFactoryDefaultCallback(LoadFactoryDefaults_Interface UIinterface)
        {
            _UIinterface = UIinterface;

        }

        //取得重置列表
        public List<VFD_DataStructure.RestoreList> GetRestoreListLayout()
        {
            List<VFD_DataStructure.RestoreList> RestoreListItem = new List<VFD_DataStructure.RestoreList>();            
            List<string> RestoreItem = new List<string>();
            // The output keeps the order of the returned names, one RestoreList per name.
            RestoreItem = myCommunication.getLoadFactoryItems();
            foreach (string Mode in RestoreItem)
            {
                RestoreListItem.Add(new VFD_DataStructure.RestoreList(Mode));
            }
            return RestoreListItem;
        }
        //設定重置模式
        public void SetRestoreMode(VFD_DataStructure.RestoreList Restore_Mode)
        {
            // Requires a non-null Restore_Mode and a registered view; the result goes to the view
            // rather than being returned.
            bool RestoreStatus = myCommunication.LoadFactoryDefault(Restore_Mode.value);
            VFD_DataStructure.Info LoadFactoryDefaultInfo = new VFD_DataStructure.Info();
            if (RestoreStatus == true)
            {
                LoadFactoryDefaultInfo.Information = "Complete";
                LoadFactoryDefaultInfo.Progress = 0;
                _UIinterface.SetLoadFactoryDefaultInfo(LoadFactoryDefaultInfo);
            }
            else
            {
                LoadFactoryDefaultInfo.Information = "Error";
                LoadFactoryDefaultInfo.Progress = 0;
                _UIinterface.SetLoadFactoryDefaultInfo(LoadFactoryDefaultInfo);
            }
        }

        public void StartLoadFactoryDefault()
        {
            // Without a view this returns early, and with one it does nothing further.
            if (_UIinterface == null)
                return;
           
        }
        public void StopLoadFactoryDefault() { }
    }
}

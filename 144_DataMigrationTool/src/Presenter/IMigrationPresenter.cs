/*
 * Declares what a migration view's presenter exposes: a layout callback, a profile flag, key
 * handling and cleanup.
 */
using System;
using Ixrerio.MP.Low.Model;

namespace DataMigrationTool.Presenter
{
    public interface IMigrationPresenter
    {
        Action UpdateLayout { get; set; }
        bool MultipleProfiles { get; }

        void CleanUp();
        void Initialized();
        bool ProcessKey(KeyPressedData data);
    }
}

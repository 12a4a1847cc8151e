/*
 * Settings contract: Load and Save act on the whole object. The MemberOnly variants take a lambda
 * that selects one property, such as () => WorkingFolderName.
 */
using System;
using System.Linq.Expressions;

namespace CommonControls.Configuration
{
    /// <summary>
    /// Common application settings persisted in a configuration file.
    /// </summary>
    public interface ICommonAppSettings
    {
        ICommonAppSettings ThisReference { get; set; }

        string WorkingFolderName { get; set; }

        string VersionInfo { get; set; }

        string GetConfPath();

        void Load();

        void LoadMemberOnly(Expression<Func<object>> propertyNameLambda);

        void ReLoad();

        void Save();

        void SaveMemberOnly(Expression<Func<object>> propertyNameLambda);
    }
}

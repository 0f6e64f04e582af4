/*
 * Checks that the generated resource accessor classes in several resource assemblies return their
 * strings. The first tests pin single known entries. The last scans each listed assembly by
 * reflection for every type with a static ResourceManager property and reads every static string
 * property. An accessor whose entry is missing therefore fails with its type and property named.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using Xunit;

namespace TeamChat.Tests
{
    public class ResourceAccessorTests
    {
        [Fact]
        public void WrapperResourceReturnsItsEntry()
        {
            Assert.Equal("AWCAcquireLock Error:{0}", RalmeNo.Wrapper.Resource.WrapperCommonResource.AWCAcquireLockError);
        }

        [Fact]
        public void I18NResourceReturnsItsEntry()
        {
            // This entry's value is its own key name, which is what the test pins.
            Assert.Equal("ContextKey_Common_Cause", RalmeNo.I18N.EventViewerResources.ContextKey_Common_Cause);
        }

        [Fact]
        public void ItemLevelResourceReturnsItsEntry()
        {
            Assert.Equal("Failed to discover list in  site \"{0}\". Error message: {1}",
                RalmeNo.ItemLevel.Resource.SPMExportReport.Migration_SharePoint_ExportDiscoverListException);
        }

        [Fact]
        public void SPMigrationImportResourceReturnsItsEntry()
        {
            Assert.Equal("Migration_SharePoint_ImportActivateWorkflowFeaturesInfo",
                RalmeNo.SPMigration.Import.Resource.SPMLogResource.Migration_SharePoint_ImportActivateWorkflowFeaturesInfo);
        }

        [Fact]
        public void DiscoveryToolResourceReturnsItsEntries()
        {
            Assert.Equal("Google Apps Information", Resource.GoogleDriveI18N.GoogleDriveI18N.Basic_Info);
            Assert.Equal("AWCGetIdFromXmlError:{0}", RalmeNo.DiscoveryTool.Resource.WrapperCommonResource.GetIdFromXmlError);
        }

        [Fact]
        public void EveryAccessorPropertyFindsItsEmbeddedEntry()
        {
            Assembly[] assemblies =
            {
                typeof(RalmeNo.Wrapper.Resource.WrapperCommonResource).Assembly,
                typeof(RalmeNo.I18N.EventViewerResources).Assembly,
                typeof(RalmeNo.ItemLevel.Resource.SPMExportReport).Assembly,
                typeof(RalmeNo.SPMigration.Import.Resource.SPMLogResource).Assembly,
                typeof(Resource.GoogleDriveI18N.GoogleDriveI18N).Assembly,
            };
            // Static members of both visibilities are searched, since generated accessors are
            // commonly internal.
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (Assembly assembly in assemblies)
            {
                Type[] accessors = assembly.GetTypes()
                    .Where(type => type.GetProperty("ResourceManager", flags)?.PropertyType == typeof(ResourceManager))
                    .ToArray();
                // Each listed assembly must contain at least one accessor, so a wrong entry in the
                // list fails as well.
                Assert.NotEmpty(accessors);
                foreach (Type accessor in accessors)
                {
                    // Only string properties are read, which skips an accessor's ResourceManager
                    // and any CultureInfo property.
                    foreach (PropertyInfo property in accessor.GetProperties(flags).Where(p => p.PropertyType == typeof(string)))
                    {
                        // GetValue(null) calls the static getter, which looks the entry up; a null
                        // return names the accessor and property in the failure message.
                        Assert.True(property.GetValue(null) != null, accessor.FullName + "." + property.Name + " returned null");
                    }
                }
            }
        }
    }
}

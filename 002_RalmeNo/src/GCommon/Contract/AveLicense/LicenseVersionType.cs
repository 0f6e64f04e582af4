using System.Runtime.Serialization;

namespace RalmeNo.GCommon.Contract.AveLicense
{
    /// <summary>
    /// Enum class.
    /// </summary>
    [DataContract(Namespace = "http://www.ralmeno.com")]

    public enum LicenseVersionType
    {
        /// <summary>
        /// This value is 600000000.
        /// </summary>
        DocAve60 = 600000000,

        /// <summary>
        /// This value is 601000000.
        /// </summary>
        DocAve601 = 601000000,

        /// <summary>
        /// This value is 602000000.
        /// </summary>
        DocAve602 = 602000000,

        /// <summary>
        /// This value is 610000000.
        /// </summary>
        DocAve61 = 610000000,

        /// <summary>
        /// This value is 611000000.
        /// </summary>
        DocAve611 = 611000000,

        /// <summary>
        /// This value is 612000000.
        /// </summary>
        DocAve612 = 612000000,

        /// <summary>
        /// This value is 620000000
        /// </summary>
        DocAve62 = 620000000,

        /// <summary>
        /// This value is 621000000.
        /// </summary>
        DocAve621 = 621000000,

        /// <summary>
        /// This value is 622000000.
        /// </summary>
        DocAve622 = 622000000,

        /// <summary>
        /// This value is 630000000.
        /// </summary>
        DocAve63 = 630000000,

        /// <summary>
        /// This value is 631000000.
        /// </summary>
        DocAve631 = 631000000,

        /// <summary>
        /// The value for 6.3.1 License Editor(initial version).
        /// </summary>
        DocAve63172992 = 631729920,

        /// <summary>
        /// This value is 632000000.
        /// </summary>
        DocAve632 = 632000000,

        /// <summary>
        /// This value is 633000000.
        /// </summary>
        DocAve633 = 633000000,

        /// <summary>
        /// This value is 633600101.
        /// </summary>
        DocAve633600101 = 633600101,

        /// <summary>
        /// This value is 634000000.
        /// </summary>
        DocAve634 = 634000000,

        /// <summary>
        /// This value is 640000000.
        /// </summary>
        DocAve64 = 640000000,

        /// <summary>
        /// This value is 640600101.
        /// </summary>
        POC640600101 = 640600101,

        /// <summary>
        /// This value is 641000000.
        /// </summary>
        DocAve641 = 641000000,

        /// <summary>
        /// This value is 642000000.
        /// </summary>
        DocAve642 = 642000000,

        /// <summary>
        /// This value is 650000000.
        /// </summary>
        DocAve65 = 650000000,

        /// <summary>
        /// This value is 651000000.
        /// </summary>
        DocAve651 = 651000000,

        /// <summary>
        /// This value is 660000000.
        /// </summary>
        DocAve66 = 660000000,

        /// <summary>
        /// This value is 670000000.
        /// </summary>
        DocAve67 = 670000000,

        /// <summary>
        /// This value is 661000000.
        /// </summary>
        DocAve661 = 661000000,

        /// <summary>
        /// This value is 662000000.
        /// </summary>
        DocAve662 = 662000000,

        /// <summary>
        /// This value is 700000000.
        /// </summary>
        MigrationLite = 700000000,

        /// <summary>
        /// This value is 700000033.
        /// </summary>
        MigrationLite33 = 700000033,

        /// <summary>
        /// This value is 700000036.
        /// </summary>
        MigrationLite36 = 700000036,

        /// <summary>
        /// This value is 700000037.
        /// </summary>
        MigrationLite37 = 700000037,

        /// <summary>
        /// This value is 700000038.
        /// </summary>
        MigrationLite38 = 700000038,

        /// <summary>
        /// This value is 700000041.
        /// </summary>
        MigrationLite41 = 700000041,

        /// <summary>
        /// This value is 700000042.
        /// </summary>
        MigrationLite42 = 700000042,

        /// <summary>
        /// This value is 700000046.
        /// </summary>
        MigrationLite46 = 700000046,
    }
}

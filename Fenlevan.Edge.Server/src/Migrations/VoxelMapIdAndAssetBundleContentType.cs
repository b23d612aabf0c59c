/*
 * Defines a schema migration for the SQLite database behind ApplicationDbContext. Up changes three
 * tables: VoxelMap.Id loses its autoincrement flag, Sites gains a non-null Selected flag, and
 * AssetBundles gains a nullable Bundle_ContentType column. Down undoes those steps in reverse
 * order. BuildTargetModel describes the whole entity model as it stands once Up has run. It works
 * in three passes: columns, keys and indexes for every entity, then owned types and relationships,
 * then the inverse collection navigations, so each entity is declared before another one refers to
 * it.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Fenlevan.Edge.Server.Database;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to ApplicationDbContext, so it is only applied
    /// to that context's database. The id in the Migration attribute places it among the other
    /// migrations, which EF Core applies in ascending id order.
    /// </summary>
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250629055906_VoxelMapIdAndAssetBundleContentType")]
    public class VoxelMapIdAndAssetBundleContentType : Migration
    {
        /// <summary>
        /// Up brings the database to the schema described by BuildTargetModel, running its three
        /// steps in the order written.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only the annotation changes here. The column stays a non-null INTEGER key, but
            // OldAnnotation records that it used to carry Sqlite:Autoincrement, and the new
            // definition carries no annotation. SQLite cannot alter a column in place, so the EF
            // Core SQLite provider applies this by rebuilding the VoxelMap table. The target model
            // below gives VoxelMap.Id no ValueGeneratedOnAdd, so inserts send whatever Id the
            // entity holds.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "VoxelMap",
                type: "INTEGER",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "INTEGER")
                .OldAnnotation("Sqlite:Autoincrement", true);

            // Adding a non-null column to a table that may already hold rows needs a default.
            // Every existing site gets false, stored as 0 in the INTEGER column, so no site starts
            // out selected.
            migrationBuilder.AddColumn<bool>(
                name: "Selected",
                table: "Sites",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);

            // The name comes from the owned Bundle object mapped into AssetBundles (see the
            // StorageObject mapping below), with its ContentType property prefixed by Bundle_. The
            // column is nullable, so existing bundles get NULL and no default is needed.
            migrationBuilder.AddColumn<string>(
                name: "Bundle_ContentType",
                table: "AssetBundles",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down runs the Up steps backwards. Dropping the two columns discards any Selected
            // flags and content types stored after Up ran.
            migrationBuilder.DropColumn(
                name: "Selected",
                table: "Sites");

            migrationBuilder.DropColumn(
                name: "Bundle_ContentType",
                table: "AssetBundles");

            // Puts Sqlite:Autoincrement back on VoxelMap.Id, which on SQLite again means
            // rebuilding the table.
            migrationBuilder.AlterColumn<int>(
                name: "Id",
                table: "VoxelMap",
                type: "INTEGER",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "INTEGER")
                .Annotation("Sqlite:Autoincrement", true);
        }

        /// <summary>
        /// Describes the full model after this migration, not only the tables Up touches. Entities
        /// are named by strings rather than by their CLR types, and each property keeps only its
        /// CLR type and column type, so this description stays fixed even if the classes change
        /// later.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the library version string the model was built with; it is metadata and
            // changes no table.
            modelBuilder.HasAnnotation("ProductVersion", "9.0.6");

            // In this pass AssetBundle gets only its Guid key. Its stored payload, the owned
            // Bundle object, is mapped into the same table in the second pass.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key lets EF Core create the key value on
                    // insert, so the caller does not have to set it.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AssetBundles");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
                {
                    // SerialNumber is an int key marked ValueGeneratedOnAdd. The int keys of
                    // OdometryData and VoxelMap carry no such marker, so their callers must set
                    // them.
                    b.Property<int>("SerialNumber")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PositioningEnabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("SerialNumber");

                    // A unique index on a bool column allows at most one row per value. At most
                    // one camera row can have PositioningEnabled true and at most one can have it
                    // false, and an insert or update that breaks this fails in the database.
                    b.HasIndex("PositioningEnabled")
                        .IsUnique();

                    // The null second argument is the schema, so the table is named CameraSettings
                    // with no schema prefix.
                    b.ToTable("CameraSettings", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
                    // OdometryData.Id has no ValueGeneratedOnAdd, so the caller supplies the key
                    // value for each row. The pose fields are stored as JSON columns configured in
                    // the second pass.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CumulativeDistance")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("LastUpdated")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("OdometryData", (string)null);
                });

            // Selected is the column Up adds. AssetBundleId is a nullable Guid, so a site may
            // exist with no bundle, and its index serves the optional relationship declared in the
            // second pass.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("AssetBundleId")
                        .HasColumnType("TEXT");

                    // IsRequired makes Name a NOT NULL column even though string is a reference
                    // type.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("Selected")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AssetBundleId");

                    b.ToTable("Sites");
                });

            // VehicleEvent rows carry a nullable CorrelationKey, a required Properties text and an
            // int Type. Rotation and Translation are added later as JSON columns.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.Property<string>("Properties")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("VehicleEvents", (string)null);
                });

            // VehicleEventCorrelation is keyed on Type alone, with no value generation. The table
            // therefore holds at most one CorrelationKey per Type value, and inserting a second
            // row with the same Type fails on the key.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEventCorrelation", b =>
                {
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.HasKey("Type");

                    b.ToTable("VehicleEventCorrelation", (string)null);
                });

            // Scalar readings are nullable columns, float? as REAL and long? as INTEGER, so a
            // missing reading is stored as NULL rather than zero. The vector and quaternion
            // readings are JSON columns added in the second pass.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<float?>("AmbientAirPressure")
                        .HasColumnType("REAL");

                    b.Property<string>("AssetId")
                        .HasColumnType("TEXT");

                    // CameraSessionId is a non-null Guid but has no index or relationship in this
                    // model.
                    b.Property<Guid>("CameraSessionId")
                        .HasColumnType("TEXT");

                    b.Property<string>("DriverUsername")
                        .HasColumnType("TEXT");

                    b.Property<bool>("HasLoad")
                        .HasColumnType("INTEGER");

                    b.Property<int>("HeadingState")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("Localized")
                        .HasColumnType("INTEGER");

                    b.Property<float?>("MagneticHeading")
                        .HasColumnType("REAL");

                    b.Property<float?>("MagneticHeadingAccuracy")
                        .HasColumnType("REAL");

                    b.Property<int>("MotionState")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Odometer")
                        .HasColumnType("INTEGER");

                    b.Property<float?>("Temperature")
                        .HasColumnType("REAL");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The index on Timestamp serves lookups and ordering of telemetry rows by
                    // time.
                    b.HasIndex("Timestamp");

                    b.ToTable("VehicleTelemetry", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    // This is the key Up strips of autoincrement. Without ValueGeneratedOnAdd the
                    // application must assign each map's Id.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    // The SQLite provider keeps TimeSpan as TEXT.
                    b.Property<TimeSpan>("DeleteThreshold")
                        .HasColumnType("TEXT");

                    // The SQLite provider stores decimal as TEXT, which keeps every digit exactly
                    // rather than rounding the value to a double.
                    b.Property<decimal>("DimensionResolution")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("HeadingResolution")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("SiteId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("SiteId");

                    b.ToTable("VoxelMap", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
                {
                    // VoxelMapFeature uses a long key generated on insert, so feature ids come
                    // from the database while the parent map's int Id does not.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Descriptor is a primitive collection held in one required TEXT column rather
                    // than in a child table.
                    b.PrimitiveCollection<string>("Descriptor")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Heading")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastObserved")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Score")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("ServerTimestamp")
                        .HasColumnType("TEXT");

                    // VoxelMapId is the foreign key to the parent map. It is indexed and made
                    // required through the relationship declared below.
                    b.Property<int>("VoxelMapId")
                        .HasColumnType("INTEGER");

                    b.Property<decimal>("X")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Y")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Z")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("VoxelMapId");

                    b.ToTable("VoxelMapFeature", (string)null);
                });

            // VehicleType is mapped as an entity with its own generated Guid key and a non-null
            // AssetBundleId.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("AssetBundleId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("AssetBundleId");

                    b.ToTable("VehicleType", (string)null);
                });

            // Second pass: AssetBundle is declared again to attach its owned Bundle object now
            // that every entity exists.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
                {
                    // Bundle is table-split into AssetBundles, so its properties become columns of
                    // the owner's row prefixed with Bundle_. That is how the ContentType added in
                    // Up is named Bundle_ContentType.
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.Models.StorageObject", "Bundle", b1 =>
                        {
                            // AssetBundleId is both the owned type's key and its foreign key to
                            // the owner, so it always equals the owning AssetBundle's Id.
                            b1.Property<Guid>("AssetBundleId")
                                .HasColumnType("TEXT");

                            // ContentType and ETag are not marked required, so either may be null.
                            // Url is the only required part of the stored object.
                            b1.Property<string>("ContentType")
                                .HasColumnType("TEXT");

                            b1.Property<string>("ETag")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Url")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.HasKey("AssetBundleId");

                            b1.ToTable("AssetBundles");

                            b1.WithOwner()
                                .HasForeignKey("AssetBundleId");
                        });

                    // A required navigation means EF Core treats every AssetBundle as carrying a
                    // Bundle, which lets the Bundle's required Url map to a non-null column.
                    b.Navigation("Bundle")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
                {
                    // CameraSettings stores Offset, Rotation and Skew as owned objects, each
                    // serialised into its own JSON column.
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "Offset", b1 =>
                        {
                            // CameraSettingsSerialNumber links each JSON value to its owning
                            // CameraSettings row.
                            b1.Property<int>("CameraSettingsSerialNumber")
                                .HasColumnType("INTEGER");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("CameraSettingsSerialNumber");

                            b1.ToTable("CameraSettings");

                            // ToJson stores X, Y and Z in one TEXT column called Offset instead of
                            // three separate columns, so reading or writing the vector means
                            // reading or writing that one column.
                            b1.ToJson("Offset");

                            b1.WithOwner()
                                .HasForeignKey("CameraSettingsSerialNumber");
                        });

                    // Rotation and Skew share the Quaternion type but are configured separately,
                    // each with its own JSON column named after its navigation.
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Rotation", b1 =>
                        {
                            b1.Property<int>("CameraSettingsSerialNumber")
                                .HasColumnType("INTEGER");

                            b1.Property<float>("W")
                                .HasColumnType("REAL");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("CameraSettingsSerialNumber");

                            b1.ToTable("CameraSettings");

                            b1.ToJson("Rotation");

                            b1.WithOwner()
                                .HasForeignKey("CameraSettingsSerialNumber");
                        });

                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Skew", b1 =>
                        {
                            b1.Property<int>("CameraSettingsSerialNumber")
                                .HasColumnType("INTEGER");

                            b1.Property<float>("W")
                                .HasColumnType("REAL");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("CameraSettingsSerialNumber");

                            b1.ToTable("CameraSettings");

                            b1.ToJson("Skew");

                            b1.WithOwner()
                                .HasForeignKey("CameraSettingsSerialNumber");
                        });

                    // All three navigations are required, so every CameraSettings row holds an
                    // offset, a rotation and a skew.
                    b.Navigation("Offset")
                        .IsRequired();

                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Skew")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
                    // OdometryData keeps its last rotation and last translation as two JSON
                    // columns on the same row, both made required below.
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "LastRotation", b1 =>
                        {
                            b1.Property<int>("OdometryDataId")
                                .HasColumnType("INTEGER");

                            b1.Property<float>("W")
                                .HasColumnType("REAL");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("OdometryDataId");

                            b1.ToTable("OdometryData");

                            b1.ToJson("LastRotation");

                            b1.WithOwner()
                                .HasForeignKey("OdometryDataId");
                        });

                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "LastTranslation", b1 =>
                        {
                            b1.Property<int>("OdometryDataId")
                                .HasColumnType("INTEGER");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("OdometryDataId");

                            b1.ToTable("OdometryData");

                            b1.ToJson("LastTranslation");

                            b1.WithOwner()
                                .HasForeignKey("OdometryDataId");
                        });

                    b.Navigation("LastRotation")
                        .IsRequired();

                    b.Navigation("LastTranslation")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    // The Site to AssetBundle link is optional: AssetBundleId is a nullable Guid,
                    // and no delete behaviour is set, unlike the required relationships further
                    // down, which cascade. Many sites may point at one bundle, and the bundle has
                    // no collection leading back to them.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId");

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    // VehicleEvent's Rotation and Translation are JSON columns on the
                    // VehicleEvents row, keyed by the event's Guid.
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Rotation", b1 =>
                        {
                            b1.Property<Guid>("VehicleEventId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("W")
                                .HasColumnType("REAL");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("VehicleEventId");

                            b1.ToTable("VehicleEvents");

                            b1.ToJson("Rotation");

                            b1.WithOwner()
                                .HasForeignKey("VehicleEventId");
                        });

                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "Translation", b1 =>
                        {
                            b1.Property<Guid>("VehicleEventId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("VehicleEventId");

                            b1.ToTable("VehicleEvents");

                            b1.ToJson("Translation");

                            b1.WithOwner()
                                .HasForeignKey("VehicleEventId");
                        });

                    // These navigations are not marked IsRequired, so an event may be stored
                    // without a pose, and both JSON columns may then hold NULL.
                    b.Navigation("Rotation");

                    b.Navigation("Translation");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
                {
                    // VehicleTelemetry stores five owned values as JSON columns on its own row,
                    // each keyed by the telemetry Guid.
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "AngularVelocity", b1 =>
                        {
                            b1.Property<Guid>("VehicleTelemetryId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("VehicleTelemetryId");

                            b1.ToTable("VehicleTelemetry");

                            b1.ToJson("AngularVelocity");

                            b1.WithOwner()
                                .HasForeignKey("VehicleTelemetryId");
                        });

                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "LinearAcceleration", b1 =>
                        {
                            b1.Property<Guid>("VehicleTelemetryId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("VehicleTelemetryId");

                            b1.ToTable("VehicleTelemetry");

                            b1.ToJson("LinearAcceleration");

                            b1.WithOwner()
                                .HasForeignKey("VehicleTelemetryId");
                        });

                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "MagneticField", b1 =>
                        {
                            b1.Property<Guid>("VehicleTelemetryId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("VehicleTelemetryId");

                            b1.ToTable("VehicleTelemetry");

                            b1.ToJson("MagneticField");

                            b1.WithOwner()
                                .HasForeignKey("VehicleTelemetryId");
                        });

                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Rotation", b1 =>
                        {
                            b1.Property<Guid>("VehicleTelemetryId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("W")
                                .HasColumnType("REAL");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("VehicleTelemetryId");

                            b1.ToTable("VehicleTelemetry");

                            b1.ToJson("Rotation");

                            b1.WithOwner()
                                .HasForeignKey("VehicleTelemetryId");
                        });

                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "Translation", b1 =>
                        {
                            b1.Property<Guid>("VehicleTelemetryId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("VehicleTelemetryId");

                            b1.ToTable("VehicleTelemetry");

                            b1.ToJson("Translation");

                            b1.WithOwner()
                                .HasForeignKey("VehicleTelemetryId");
                        });

                    // AngularVelocity, LinearAcceleration and MagneticField are optional and may
                    // be NULL, while Rotation and Translation below are required on every
                    // telemetry row.
                    b.Navigation("AngularVelocity");

                    b.Navigation("LinearAcceleration");

                    b.Navigation("MagneticField");

                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Translation")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    // Each VoxelMap must belong to a Site. Deleting a site deletes its maps, and
                    // through the next relationship their features too. The null navigation name
                    // means VoxelMap has no property leading back to its Site.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.Site", null)
                        .WithMany("VoxelMaps")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
                {
                    // Every feature belongs to exactly one map and cascades with it, so removing a
                    // map removes all of its VoxelMapFeature rows.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.VoxelMap", "VoxelMap")
                        .WithMany("Features")
                        .HasForeignKey("VoxelMapId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("VoxelMap");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
                {
                    // VehicleType requires an AssetBundle and cascades, so deleting a bundle
                    // deletes every vehicle type that points at it. The Site relationship above
                    // sets no cascade.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("AssetBundle");
                });

            // Third pass: this registers the collection navigations on the principal side,
            // Site.VoxelMaps here and VoxelMap.Features below, once both ends of each relationship
            // exist.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    b.Navigation("VoxelMaps");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    // Features is the inverse of the VoxelMapFeature.VoxelMap navigation
                    // configured above.
                    b.Navigation("Features");
                });
#pragma warning restore 612, 618
        }
    }
}

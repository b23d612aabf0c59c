using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Fenlevan.Edge.Server.Database;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Fenlevan.Edge.Server.Migrations
{
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250923030818_Users")]
    partial class Users
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // EF Core compares the model built here with the current model to work out the next
            // migration, so every setting below must match the state the Users migration produces.
            modelBuilder.HasAnnotation("ProductVersion", "9.0.8");

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AssetBundles");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
                {
                    // SerialNumber is both the key and the value stored by the owned Offset,
                    // Rotation and Skew types, so changing its type means changing their key
                    // properties too.
                    b.Property<int>("SerialNumber")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PositioningEnabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("SerialNumber");

                    // This unique index on a boolean column allows at most one row with
                    // PositioningEnabled true and at most one with it false, so a third
                    // CameraSettings row always conflicts.
                    b.HasIndex("PositioningEnabled")
                        .IsUnique();

                    b.ToTable("CameraSettings", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // This key is nullable so that a Site can exist without an asset bundle.
                    b.Property<Guid?>("AssetBundleId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("Selected")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AssetBundleId");

                    b.ToTable("Sites");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.StateEntry", b =>
                {
                    // Key has no generated value, so the caller supplies it, and writing to an
                    // existing key must update that row.
                    b.Property<string>("Key")
                        .HasColumnType("TEXT");

                    // DateTime is stored as TEXT too, and ordering on it follows string comparison
                    // of the stored format.
                    b.Property<DateTime>("LastUpdated")
                        .HasColumnType("TEXT");

                    b.Property<string>("TypeName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("Value")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Key");

                    b.ToTable("StateEntry", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.User", b =>
                {
                    b.Property<string>("UserName")
                        .HasColumnType("TEXT");

                    b.Property<string>("FirstName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("LastName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("PinHash")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("UserName");

                    b.ToTable("User", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CameraSessionId")
                        .HasColumnType("TEXT");

                    // Nullable, so an event may have no correlation key, whereas the key on
                    // VehicleEventCorrelation is required.
                    b.Property<Guid?>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Localized")
                        .HasColumnType("INTEGER");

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

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEventCorrelation", b =>
                {
                    // Type is the key, so each event type holds exactly one correlation key, and
                    // storing another for the same type must update that row.
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.HasKey("Type");

                    b.ToTable("VehicleEventCorrelation", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<float?>("AmbientAirPressure")
                        .HasColumnType("REAL");

                    b.Property<string>("AssetId")
                        .HasColumnType("TEXT");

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

                    // Indexed on Timestamp so queries by time range or ordered by time can use the
                    // index.
                    b.HasIndex("Timestamp");

                    b.ToTable("VehicleTelemetry", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    // No ValueGeneratedOnAdd here, unlike the other keys, so the caller must
                    // supply the Id when inserting a VoxelMap.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    // SQLite has no native interval type, so TimeSpan is stored as TEXT.
                    b.Property<TimeSpan>("DeleteThreshold")
                        .HasColumnType("TEXT");

                    // decimal is stored as TEXT, so SQLite compares these values as strings, not
                    // numerically.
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
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Descriptor is a primitive collection saved as JSON text in one column, so it
                    // cannot be null but may be empty.
                    b.PrimitiveCollection<string>("Descriptor")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastObserved")
                        .HasColumnType("TEXT");

                    b.Property<float>("Score")
                        .HasColumnType("REAL");

                    b.Property<DateTime?>("ServerTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Synchronized")
                        .HasColumnType("INTEGER");

                    b.Property<int>("VoxelMapId")
                        .HasColumnType("INTEGER");

                    b.Property<float>("X")
                        .HasColumnType("REAL");

                    b.Property<float>("Y")
                        .HasColumnType("REAL");

                    b.Property<float>("Yaw")
                        .HasColumnType("REAL");

                    b.Property<float>("Z")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    b.HasIndex("VoxelMapId");

                    b.ToTable("VoxelMapFeature", (string)null);
                });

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

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
                {
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.Models.StorageObject", "Bundle", b1 =>
                        {
                            b1.Property<Guid>("AssetBundleId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("ContentType")
                                .HasColumnType("TEXT");

                            b1.Property<string>("ETag")
                                .HasColumnType("TEXT");

                            // Url is required inside Bundle, and Bundle itself is a required
                            // navigation, so every asset bundle row must have a Url.
                            b1.Property<string>("Url")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            // The owned StorageObject has no ToJson, so its ContentType, ETag and
                            // Url are stored as extra columns of the AssetBundles row and share
                            // that row's key.
                            b1.HasKey("AssetBundleId");

                            b1.ToTable("AssetBundles");

                            b1.WithOwner()
                                .HasForeignKey("AssetBundleId");
                        });

                    b.Navigation("Bundle")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
                {
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "Offset", b1 =>
                        {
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

                            // ToJson stores Offset as a JSON document in a single Offset column of
                            // CameraSettings, not as separate X, Y and Z columns, so SQL filtering
                            // on these components has to read into the JSON.
                            b1.ToJson("Offset");

                            b1.WithOwner()
                                .HasForeignKey("CameraSettingsSerialNumber");
                        });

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

                    b.Navigation("Offset")
                        .IsRequired();

                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Skew")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    // With no IsRequired and a nullable AssetBundleId, a site may exist without a
                    // bundle.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId");

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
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

                    // Rotation and Translation are optional here, so their JSON columns may be
                    // null for an event, while telemetry requires both.
                    b.Navigation("Rotation");

                    b.Navigation("Translation");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
                {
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

                    // AngularVelocity, LinearAcceleration and MagneticField are optional, so each
                    // of their JSON columns may be null for a reading.
                    b.Navigation("AngularVelocity");

                    b.Navigation("LinearAcceleration");

                    b.Navigation("MagneticField");

                    // Every telemetry row must carry Rotation and Translation.
                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Translation")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    // Deleting a Site deletes its voxel maps, and through the next cascade each
                    // map's features as well.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.Site", "Site")
                        .WithMany("VoxelMaps")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Site");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
                {
                    // Removing a VoxelMap removes all its features in the same delete.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.VoxelMap", "VoxelMap")
                        .WithMany("Features")
                        .HasForeignKey("VoxelMapId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("VoxelMap");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
                {
                    // Unlike Site, a VehicleType must reference a bundle, and deleting the bundle
                    // cascades to delete its vehicle types.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    b.Navigation("VoxelMaps");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    b.Navigation("Features");
                });
#pragma warning restore 612, 618
        }
    }
}

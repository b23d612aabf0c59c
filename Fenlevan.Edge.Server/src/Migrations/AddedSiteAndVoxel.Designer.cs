using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Fenlevan.Edge.Server.Database;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250627025336_AddedSiteAndVoxel")]
    partial class AddedSiteAndVoxel
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "9.0.6");

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.VehicleEvent", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("VehicleEvents", (string)null);

                    b.HasDiscriminator<int>("Type").IsComplete(true);

                    b.UseTphMappingStrategy();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.VehicleEventCorrelation", b =>
                {
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.HasKey("Type");

                    b.ToTable("VehicleEventCorrelation", (string)null);
                });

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
                    b.Property<int>("SerialNumber")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PositioningEnabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("SerialNumber");

                    b.HasIndex("PositioningEnabled")
                        .IsUnique();

                    b.ToTable("CameraSettings", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CumulativeDistance")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("LastUpdated")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("OdometryData", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("AssetBundleId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("AssetBundleId");

                    b.ToTable("Sites");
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

                    b.HasIndex("Timestamp");

                    b.ToTable("VehicleTelemetry", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<TimeSpan>("DeleteThreshold")
                        .HasColumnType("TEXT");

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

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.ApplicationStartedEvent", b =>
                {
                    b.HasBaseType("Fenlevan.Edge.Server.Modules.Events.VehicleEvent");

                    b.HasDiscriminator().HasValue(9);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.ApplicationStoppedEvent", b =>
                {
                    b.HasBaseType("Fenlevan.Edge.Server.Modules.Events.VehicleEvent");

                    b.HasDiscriminator().HasValue(10);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.PowerOffEvent", b =>
                {
                    b.HasBaseType("Fenlevan.Edge.Server.Modules.Events.VehicleEvent");

                    b.HasDiscriminator().HasValue(2);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.PowerOnEvent", b =>
                {
                    b.HasBaseType("Fenlevan.Edge.Server.Modules.Events.VehicleEvent");

                    b.HasDiscriminator().HasValue(1);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.UserLoggedInEvent", b =>
                {
                    b.HasBaseType("Fenlevan.Edge.Server.Modules.Events.VehicleEvent");

                    b.Property<bool>("IsResumeSession")
                        .HasColumnType("INTEGER")
                        .HasColumnName("IsResumeSession");

                    b.Property<string>("Username")
                        .IsRequired()
                        .ValueGeneratedOnUpdateSometimes()
                        .HasColumnType("TEXT")
                        .HasColumnName("Username");

                    b.HasDiscriminator().HasValue(3);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.UserLoggedOffEvent", b =>
                {
                    b.HasBaseType("Fenlevan.Edge.Server.Modules.Events.VehicleEvent");

                    b.Property<bool>("InitiatedByUser")
                        .HasColumnType("INTEGER")
                        .HasColumnName("InitiatedByUser");

                    b.Property<string>("Username")
                        .IsRequired()
                        .ValueGeneratedOnUpdateSometimes()
                        .HasColumnType("TEXT")
                        .HasColumnName("Username");

                    b.HasDiscriminator().HasValue(4);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.VehicleIdleEndEvent", b =>
                {
                    b.HasBaseType("Fenlevan.Edge.Server.Modules.Events.VehicleEvent");

                    b.HasDiscriminator().HasValue(8);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.VehicleIdleStartEvent", b =>
                {
                    b.HasBaseType("Fenlevan.Edge.Server.Modules.Events.VehicleEvent");

                    b.HasDiscriminator().HasValue(7);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Events.VehicleEvent", b =>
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

                    b.Navigation("Rotation");

                    b.Navigation("Translation");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
                {
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.Models.StorageObject", "Bundle", b1 =>
                        {
                            b1.Property<Guid>("AssetBundleId")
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

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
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
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId");

                    b.Navigation("AssetBundle");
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
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.Site", null)
                        .WithMany("VoxelMaps")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
                {
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.VoxelMap", "VoxelMap")
                        .WithMany("Features")
                        .HasForeignKey("VoxelMapId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("VoxelMap");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
                {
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

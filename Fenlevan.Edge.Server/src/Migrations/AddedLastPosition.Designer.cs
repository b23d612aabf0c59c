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
    [Migration("20250624111601_AddedLastPosition")]
    partial class AddedLastPosition
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "9.0.6");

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

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.LatestPosition", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("LatestPosition", (string)null);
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

                    b.Property<float?>("Temperature")
                        .HasColumnType("REAL");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("Timestamp");

                    b.ToTable("VehicleTelemetry", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("VehicleType", (string)null);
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

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.LatestPosition", b =>
                {
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Rotation", b1 =>
                        {
                            b1.Property<int>("LatestPositionId")
                                .HasColumnType("INTEGER");

                            b1.Property<float>("W")
                                .HasColumnType("REAL");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("LatestPositionId");

                            b1.ToTable("LatestPosition");

                            b1.ToJson("Rotation");

                            b1.WithOwner()
                                .HasForeignKey("LatestPositionId");
                        });

                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "Translation", b1 =>
                        {
                            b1.Property<int>("LatestPositionId")
                                .HasColumnType("INTEGER");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("LatestPositionId");

                            b1.ToTable("LatestPosition");

                            b1.ToJson("Translation");

                            b1.WithOwner()
                                .HasForeignKey("LatestPositionId");
                        });

                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Translation")
                        .IsRequired();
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
#pragma warning restore 612, 618
        }
    }
}

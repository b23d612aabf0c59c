using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Fenlevan.Edge.Server.Database;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250625032239_AddedOdometryData")]
    partial class AddedOdometryData
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core version that generated this model; the tooling compares it with
            // later snapshots and does not use it at runtime.
            modelBuilder.HasAnnotation("ProductVersion", "9.0.6");

            // CameraSettings keeps its serial number as the key, and the value is generated on add
            // when none is supplied.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
                {
                    b.Property<int>("SerialNumber")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PositioningEnabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("SerialNumber");

                    // The unique index on a boolean column allows at most one row per value. So at
                    // most one camera can have positioning enabled and at most one disabled, and a
                    // third row fails on insert.
                    b.HasIndex("PositioningEnabled")
                        .IsUnique();

                    b.ToTable("CameraSettings", (string)null);
                });

            

            // OdometryData declares Id without value generation, matching the migration; callers
            // and the seed must set the key themselves. Rotation and translation are mapped
            // further down as JSON-owned types on the same table.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    // Stored as a 64-bit integer, so the distance has no fractional part in the
                    // database; any unit scaling happens outside this model.
                    b.Property<long>("CumulativeDistance")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("LastUpdated")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("OdometryData", (string)null);
                });

            // The Guid key is generated on add, so new telemetry rows need no key from the caller.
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

                    // HeadingState and MotionState are stored as their integer values. Reordering
                    // or renumbering the enum members changes the meaning of rows already stored.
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

                    // Non-nullable and stored as a 64-bit integer like CumulativeDistance. Rows
                    // that existed before the migration carry the column default of 0.
                    b.Property<long>("OdometryReading")
                        .HasColumnType("INTEGER");

                    b.Property<float?>("Temperature")
                        .HasColumnType("REAL");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Timestamp is indexed but not unique, so several samples can share a time.
                    b.HasIndex("Timestamp");

                    b.ToTable("VehicleTelemetry", (string)null);
                });

            // VehicleType has no relationships in this model; Name is the only required property
            // besides the key.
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

        // This second block for each entity configures its owned types. Splitting it from the
        // scalar properties is how the snapshot is laid out and does not change the schema.
        modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
                {
                    // Offset is stored as a JSON object in a CameraSettings column of the same
                    // name, not in a separate table. The serial-number key is a shadow key that
                    // links the JSON back to its owning row and is not written into the JSON.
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

                    // A required navigation means the owning row always carries these JSON
                    // columns, and saving without them fails.
                    b.Navigation("Offset")
                        .IsRequired();

                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Skew")
                        .IsRequired();
                });

            // LastRotation and LastTranslation map to the TEXT JSON columns created in the
            // migration. The column names passed to ToJson must match those names exactly, or
            // reads fail to find the data.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
                    // A rotation is stored as a quaternion with W, X, Y and Z. The seed value W =
                    // 1 with X = Y = Z = 0 is the identity, meaning no rotation.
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

                    // Both navigations are required, so the odometry row must always hold a
                    // rotation and a translation. The migration seeds both for that reason.
                    b.Navigation("LastRotation")
                        .IsRequired();

                    b.Navigation("LastTranslation")
                        .IsRequired();
                });

            // Telemetry keeps its vectors and rotation as JSON columns on the same table, keyed
            // back through the telemetry Guid.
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

                    // AngularVelocity, LinearAcceleration and MagneticField are optional
                    // navigations, so a sample may lack any of these readings. Rotation and
                    // Translation are required for every sample.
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

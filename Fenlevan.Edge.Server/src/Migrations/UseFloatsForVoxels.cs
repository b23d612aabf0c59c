/*
 * Changes the VoxelMapFeature table so that its position, yaw and score columns hold
 * floating-point values stored as REAL instead of decimals stored as TEXT. It also lets
 * ServerTimestamp be null and adds a Synchronized flag. The DbContext and Migration attributes on
 * the class bind it to ApplicationDbContext and give EF Core the identifier it records once Up has
 * run. Up renames Heading to Yaw before any type change, and Down works back from the last Up step
 * by dropping the new flag first. BuildTargetModel restates the whole entity model as it stands
 * after Up, including the many entities this migration leaves untouched.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Fenlevan.Edge.Server.Database;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250702002157_UseFloatsForVoxels")]
    public class UseFloatsForVoxels : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The rename has to come first, because the AlterColumn for Yaw below finds the column
            // by its new name. Altering before renaming would target a column that does not exist
            // yet. The stored angle values stay with the column through the rename.
            migrationBuilder.RenameColumn(
                name: "Heading",
                table: "VoxelMapFeature",
                newName: "Yaw");

            // Switches the angle from a decimal held as TEXT to a float held as REAL. Nullable
            // stays false, so every row still needs a value in this column.
            migrationBuilder.AlterColumn<float>(
                name: "Yaw",
                table: "VoxelMapFeature",
                type: "REAL",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "TEXT");

            // X gets the same decimal-to-float change as Yaw. A float keeps about seven
            // significant digits, so a coordinate such as 1234.56789 comes back as roughly
            // 1234.568 once it is held as a float.
            migrationBuilder.AlterColumn<float>(
                name: "X",
                table: "VoxelMapFeature",
                type: "REAL",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "TEXT");

            // Same conversion as X, for the second coordinate.
            migrationBuilder.AlterColumn<float>(
                name: "Y",
                table: "VoxelMapFeature",
                type: "REAL",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "TEXT");

            // Same conversion as X, for the third coordinate, so all three coordinates and Yaw now
            // share one representation.
            migrationBuilder.AlterColumn<float>(
                name: "Z",
                table: "VoxelMapFeature",
                type: "REAL",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "TEXT");

            // Only nullability changes here: the column stays a DateTime stored as TEXT, but rows
            // may now leave ServerTimestamp empty, which the model reads as a null DateTime?.
            migrationBuilder.AlterColumn<DateTime>(
                name: "ServerTimestamp",
                table: "VoxelMapFeature",
                type: "TEXT",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "TEXT");

            // Score moves to REAL as well, matching the float Score property declared for
            // VoxelMapFeature in the target model below.
            migrationBuilder.AlterColumn<float>(
                name: "Score",
                table: "VoxelMapFeature",
                type: "REAL",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "TEXT");

            // Non-nullable with a default of false, so every row already in the table starts with
            // the flag cleared. The bool is stored as an INTEGER column.
            migrationBuilder.AddColumn<bool>(
                name: "Synchronized",
                table: "VoxelMapFeature",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down begins with the last step of Up. Dropping the column discards any Synchronized
            // flags written since Up ran.
            migrationBuilder.DropColumn(
                name: "Synchronized",
                table: "VoxelMapFeature");

            // Gives the angle column back its earlier name, Heading.
            migrationBuilder.RenameColumn(
                name: "Yaw",
                table: "VoxelMapFeature",
                newName: "Heading");

            migrationBuilder.AlterColumn<float>(
                name: "Yaw",
                table: "VoxelMapFeature",
                type: "TEXT",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "REAL");

            // Coordinates go back to decimals stored as TEXT. Any precision a value lost while it
            // was held as a float is not recovered by this step.
            migrationBuilder.AlterColumn<decimal>(
                name: "X",
                table: "VoxelMapFeature",
                type: "TEXT",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "REAL");

            // Same reverse conversion as X.
            migrationBuilder.AlterColumn<decimal>(
                name: "Y",
                table: "VoxelMapFeature",
                type: "TEXT",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "REAL");

            // Same reverse conversion as X.
            migrationBuilder.AlterColumn<decimal>(
                name: "Z",
                table: "VoxelMapFeature",
                type: "TEXT",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "REAL");

            // Makes the column required again, with a column default of the earliest DateTime
            // value: year 1, January 1, midnight, kind Unspecified. oldNullable: true describes
            // the nullable state that Up left behind.
            migrationBuilder.AlterColumn<DateTime>(
                name: "ServerTimestamp",
                table: "VoxelMapFeature",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                oldClrType: typeof(DateTime),
                oldType: "TEXT",
                oldNullable: true);

            // Score returns to a decimal stored as TEXT, the last of the columns that Up
            // converted.
            migrationBuilder.AlterColumn<decimal>(
                name: "Score",
                table: "VoxelMapFeature",
                type: "TEXT",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "REAL");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core tooling version that produced this model as an annotation. It is
            // metadata only and changes no table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.6");

            // Entities are described in two passes. This first group of Entity calls declares
            // scalar properties, keys, indexes and table names. The later calls with the same type
            // names add owned types and relationships to the same entity types.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
                {
                    // A Guid key marked ValueGeneratedOnAdd, so EF Core supplies a value on insert
                    // when the entity leaves it unset. The Guid is stored as TEXT.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The AssetBundles table also holds the columns of the owned Bundle object
                    // that is configured further down.
                    b.ToTable("AssetBundles");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
                {
                    // The int serial number is the key. ValueGeneratedOnAdd lets a value be
                    // generated on insert when the entity still holds the CLR default of 0.
                    b.Property<int>("SerialNumber")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PositioningEnabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("SerialNumber");

                    // A unique index on a non-null bool column allows at most two rows in the
                    // table: one with true and one with false. Inserting a second row with
                    // PositioningEnabled set to true is rejected by the database.
                    b.HasIndex("PositioningEnabled")
                        .IsUnique();

                    // Passing a null schema leaves the table in the database's default schema. The
                    // same applies to the other ToTable calls below that pass null.
                    b.ToTable("CameraSettings", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
                    // Unlike the Guid keys here, this int Id has no ValueGeneratedOnAdd, so the
                    // application must set it before insert.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    // A long stored as INTEGER, which gives the cumulative total the full 64-bit
                    // range.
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

                    // A nullable foreign key to AssetBundle, so a site can exist without a bundle.
                    // The index declared below supports lookups by this column.
                    b.Property<Guid?>("AssetBundleId")
                        .HasColumnType("TEXT");

                    // Name is required, so it maps to a non-null TEXT column.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<bool>("Selected")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AssetBundleId");

                    b.ToTable("Sites");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // The event's CorrelationKey is optional, while VehicleEventCorrelation below
                    // keeps a non-null key for each Type.
                    b.Property<Guid?>("CorrelationKey")
                        .HasColumnType("TEXT");

                    // Properties is a required string kept whole in a single TEXT column.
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
                    // Type is the primary key, so the table holds at most one CorrelationKey per
                    // Type value. Inserting a second row with the same Type fails on the key.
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

                    // Nullable float? readings map to nullable REAL columns, so a missing reading
                    // is stored as NULL rather than as zero.
                    b.Property<float?>("AmbientAirPressure")
                        .HasColumnType("REAL");

                    b.Property<string>("AssetId")
                        .HasColumnType("TEXT");

                    // CameraSessionId is a non-nullable Guid, so every telemetry row carries one.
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

                    // Odometer is an optional long. Unlike CumulativeDistance in OdometryData, it
                    // may be NULL.
                    b.Property<long?>("Odometer")
                        .HasColumnType("INTEGER");

                    b.Property<float?>("Temperature")
                        .HasColumnType("REAL");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // An index on Timestamp lets the database find telemetry rows by time without
                    // scanning the whole table.
                    b.HasIndex("Timestamp");

                    b.ToTable("VehicleTelemetry", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    // As with OdometryData, this int key is not generated, so callers assign
                    // VoxelMap ids themselves.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    // The TimeSpan is stored as TEXT.
                    b.Property<TimeSpan>("DeleteThreshold")
                        .HasColumnType("TEXT");

                    // The map's resolutions stay decimals stored as TEXT. Up switched only the
                    // feature columns to float.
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
                    // Feature keys are 64-bit and generated on insert.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Descriptor is a primitive collection kept whole in a single required TEXT
                    // column, not in a table of its own.
                    b.PrimitiveCollection<string>("Descriptor")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastObserved")
                        .HasColumnType("TEXT");

                    b.Property<float>("Score")
                        .HasColumnType("REAL");

                    // Nullable here, matching the change made in Up.
                    b.Property<DateTime?>("ServerTimestamp")
                        .HasColumnType("TEXT");

                    // This is the flag column that Up adds.
                    b.Property<bool>("Synchronized")
                        .HasColumnType("INTEGER");

                    b.Property<int>("VoxelMapId")
                        .HasColumnType("INTEGER");

                    // X, Y, Yaw and Z are floats stored as REAL, which is the state Up leaves them
                    // in.
                    b.Property<float>("X")
                        .HasColumnType("REAL");

                    b.Property<float>("Y")
                        .HasColumnType("REAL");

                    b.Property<float>("Yaw")
                        .HasColumnType("REAL");

                    b.Property<float>("Z")
                        .HasColumnType("REAL");

                    b.HasKey("Id");

                    // Indexes the foreign key that links each feature to its parent map.
                    b.HasIndex("VoxelMapId");

                    b.ToTable("VoxelMapFeature", (string)null);
                });

            // VehicleType sits in the ValueObjects namespace but is mapped as a full entity, with
            // its own Guid key and table.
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

            // Second pass over AssetBundle. Bundle is an owned StorageObject whose columns live in
            // the same AssetBundles row as the owner.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
                {
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.Models.StorageObject", "Bundle", b1 =>
                        {
                            // The owned object's key is AssetBundleId, which is also its foreign
                            // key back to the owner. Each bundle therefore has one storage object
                            // sharing its row.
                            b1.Property<Guid>("AssetBundleId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("ContentType")
                                .HasColumnType("TEXT");

                            b1.Property<string>("ETag")
                                .HasColumnType("TEXT");

                            // Url is the only required property of the owned object; ContentType
                            // and ETag may be null.
                            b1.Property<string>("Url")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.HasKey("AssetBundleId");

                            // Mapping the owned type to AssetBundles keeps it in the owner's table
                            // rather than in a table of its own.
                            b1.ToTable("AssetBundles");

                            b1.WithOwner()
                                .HasForeignKey("AssetBundleId");
                        });

                    // A required navigation: an AssetBundle is not complete without its Bundle.
                    b.Navigation("Bundle")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
                {
                    // Offset, Rotation and Skew are owned value objects. Each is stored as a JSON
                    // document in its own column of CameraSettings, named by its ToJson call.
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

                            // ToJson places X, Y and Z inside one JSON column named Offset instead
                            // of three separate columns.
                            b1.ToJson("Offset");

                            b1.WithOwner()
                                .HasForeignKey("CameraSettingsSerialNumber");
                        });

                    // Rotation and Skew share the Quaternion shape, with W, X, Y and Z, but each
                    // one is written to its own JSON column.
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

                    // All three camera pose values are required, so each CameraSettings row needs
                    // all three JSON columns filled.
                    b.Navigation("Offset")
                        .IsRequired();

                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Skew")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
                    // OdometryData keeps its last pose as two owned JSON columns, LastRotation and
                    // LastTranslation, both keyed through OdometryDataId. Both are marked required
                    // at the end of this block.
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
                    // An optional many-to-one link: many sites can point at one bundle, and the
                    // bundle has no collection leading back to them. No delete behaviour is set
                    // here, unlike the required relationships below.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId");

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    // On events, Rotation and Translation are optional. Their navigations at the
                    // end of this block are not marked IsRequired, so either JSON column may be
                    // null.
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

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
                {
                    // Telemetry carries five owned JSON values: three sensor vectors followed by a
                    // rotation and a translation.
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

                    // The three sensor vectors are optional, while Rotation and Translation below
                    // are required. A telemetry row therefore always carries a pose.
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
                    // A required many-to-one link with cascade. Deleting a Site deletes its
                    // VoxelMaps, and through the next relationship their features too. For
                    // example, removing a site with two maps of 100 features each removes 202
                    // dependent rows.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.Site", "Site")
                        .WithMany("VoxelMaps")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Site");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
                {
                    // Each feature belongs to exactly one map. IsRequired makes VoxelMapId
                    // mandatory, and Cascade removes features together with their map.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.VoxelMap", "VoxelMap")
                        .WithMany("Features")
                        .HasForeignKey("VoxelMapId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("VoxelMap");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
                {
                    // A VehicleType must have an AssetBundle, and deleting the bundle deletes its
                    // vehicle types. Sites that reference the same bundle are linked only
                    // optionally, through a nullable key.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("AssetBundle");
                });

            // Registers Site.VoxelMaps as the collection side of the relationship configured for
            // VoxelMap above.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    b.Navigation("VoxelMaps");
                });

            // Registers VoxelMap.Features as the collection side of the relationship configured
            // for VoxelMapFeature above.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    b.Navigation("Features");
                });
#pragma warning restore 612, 618
        }
    }
}

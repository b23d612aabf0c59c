/*
 * Moves the per-type detail of vehicle events out of three dedicated columns (Username,
 * IsResumeSession, InitiatedByUser) into one JSON text column, Properties, on the VehicleEvents
 * table, and back again. Up adds Properties, fills it row by row from the old columns with
 * SQLite's json_object, and only then drops the old columns. Down reverses those steps: it
 * re-creates the columns, reads values back out with the ->> operator and finally drops
 * Properties. Both directions depend on the add, copy, drop order, because dropping first would
 * discard the data the copy reads. BuildTargetModel records the full entity model as it stands
 * once Up has run, which EF Core uses as this migration's view of the schema.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Fenlevan.Edge.Server.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Fenlevan.Edge.Server.Database;

    /// <inheritdoc />
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20250628040433_ChangeVehicleEventToHaveProperties")]
    public class ChangeVehicleEventToHaveProperties : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Properties is non-nullable, so existing rows need a value at the moment the column
            // appears. The empty-string default meets that constraint only briefly. The UPDATE
            // below has no WHERE clause and its CASE yields a value on every branch, so it
            // overwrites the default in each row.
            migrationBuilder.AddColumn<string>(
                name: "Properties",
                table: "VehicleEvents",
                type: "TEXT",
                nullable: false,
                defaultValue: "");

            // Builds each row's JSON from its old columns, choosing the shape by the integer Type.
            // For example, a Type 3 row with Username 'a' and IsResumeSession 1 becomes
            // {"username":"a","is_resume_session":1}. The boolean columns are stored as INTEGER,
            // so they land in the JSON as the numbers 1 or 0, not true or false, and a NULL column
            // becomes a JSON null. A row of any other Type gets '{}', so its values in the three
            // old columns are not carried into Properties.
            migrationBuilder.Sql(
            """
            UPDATE VehicleEvents
            SET Properties = CASE Type 
            	WHEN 3 THEN json_object('username', Username, 'is_resume_session', IsResumeSession)
            	WHEN 4 THEN json_object('username', Username, 'initiated_by_user', InitiatedByUser)
            	ELSE '{}' END
            """);

            // The drops come after the UPDATE because the UPDATE reads these columns. Moving a
            // drop above it would make the SQL refer to a column that no longer exists.
            migrationBuilder.DropColumn(
                name: "InitiatedByUser",
                table: "VehicleEvents");

            // Only Type 3 rows had this value copied, as is_resume_session, before the column
            // goes.
            migrationBuilder.DropColumn(
                name: "IsResumeSession",
                table: "VehicleEvents");

            // Username was copied for both Type 3 and Type 4 rows. The three drops do not depend
            // on one another, only on running after the UPDATE.
            migrationBuilder.DropColumn(
                name: "Username",
                table: "VehicleEvents");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down restores the old columns as nullable because the JSON does not hold every key
            // for every row: a Type 3 row has no initiated_by_user key, a Type 4 row has no
            // is_resume_session key, and other rows hold '{}'. The restored column types match the
            // ones Up removed: INTEGER for the booleans and TEXT for Username.
            migrationBuilder.AddColumn<bool>(
                name: "InitiatedByUser",
                table: "VehicleEvents",
                type: "INTEGER",
                nullable: true);

            // Filled below from is_resume_session, which only Type 3 rows carry.
            migrationBuilder.AddColumn<bool>(
                name: "IsResumeSession",
                table: "VehicleEvents",
                type: "INTEGER",
                nullable: true);

            // Filled below from username, which Type 3 and Type 4 rows carry.
            migrationBuilder.AddColumn<string>(
                name: "Username",
                table: "VehicleEvents",
                type: "TEXT",
                nullable: true);

            // The ->> operator extracts a JSON value as a plain SQL value. A missing key or a JSON
            // null gives NULL, and a JSON number gives an INTEGER, so the 1 or 0 written by Up
            // returns to the INTEGER-typed boolean columns unchanged. For example,
            // {"username":"a","initiated_by_user":0} yields Username 'a', InitiatedByUser 0 and
            // IsResumeSession NULL, while a row holding '{}' gets NULL in all three columns.
            migrationBuilder.Sql(
            """
            UPDATE VehicleEvents 
            SET InitiatedByUser = Properties ->> 'initiated_by_user'
               ,IsResumeSession = Properties ->> 'is_resume_session'
               ,Username = Properties ->> 'username'
            WHERE Properties IS NOT NULL
            """);

            // Properties is dropped last so that the UPDATE above can still read it.
            migrationBuilder.DropColumn(
                name: "Properties",
                table: "VehicleEvents");
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Describes the entire model after Up, including entities this migration does not
            // touch. EF Core reads this fixed snapshot for this migration instead of the current
            // entity classes, so later model changes belong in new migrations and not here. The
            // annotation records the EF Core product version the snapshot was built against.
            modelBuilder.HasAnnotation("ProductVersion", "9.0.6");

            // The first pass over each entity lists only its own scalar columns, keys and indexes.
            // Here AssetBundle has only its GUID key, because its stored data is the owned Bundle
            // object configured in the second pass, which maps into this same table.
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
                    // SerialNumber is the key and is marked as generated on add. An insert that
                    // leaves it at 0 therefore lets the database assign the number.
                    b.Property<int>("SerialNumber")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PositioningEnabled")
                        .HasColumnType("INTEGER");

                    b.HasKey("SerialNumber");

                    // A unique index on a boolean column allows at most two rows: one with
                    // PositioningEnabled true and one with it false. Inserting a second row with
                    // an existing value fails with a constraint error.
                    b.HasIndex("PositioningEnabled")
                        .IsUnique();

                    b.ToTable("CameraSettings", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
                    // Unlike the other integer keys in this model, Id has no ValueGeneratedOnAdd.
                    // The code that inserts an OdometryData row therefore supplies the id itself.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CumulativeDistance")
                        .HasColumnType("INTEGER");

                    // SQLite has no native date, time-span or decimal type, so this model stores
                    // DateTime, TimeSpan and decimal properties as TEXT throughout.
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

                    // The nullable GUID makes a site's asset bundle optional. The index supports
                    // the foreign key to AssetBundles that is set up further down.
                    b.Property<Guid?>("AssetBundleId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("AssetBundleId");

                    b.ToTable("Sites");
                });

            // VehicleEvent now has a required Properties string in place of the three dropped
            // columns, which matches the nullable: false column that Up adds. CorrelationKey is an
            // optional GUID.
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

                    // Type is stored as a plain integer, and the values 3 and 4 tested in the SQL
                    // above are values of this column.
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("VehicleEvents", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEventCorrelation", b =>
                {
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("CorrelationKey")
                        .HasColumnType("TEXT");

                    // The key is Type alone, with no value generation. The table therefore holds
                    // at most one CorrelationKey per event type, and each insert must supply the
                    // Type.
                    b.HasKey("Type");

                    b.ToTable("VehicleEventCorrelation", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Readings declared with a ? type, such as AmbientAirPressure,
                    // MagneticHeading, Odometer and Temperature, may be NULL in a row.
                    // Non-nullable ones such as HasLoad, MotionState and Timestamp always hold a
                    // value.
                    b.Property<float?>("AmbientAirPressure")
                        .HasColumnType("REAL");

                    b.Property<string>("AssetId")
                        .HasColumnType("TEXT");

                    // CameraSessionId is a required GUID column, but nothing in this model
                    // declares a relationship for it.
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

                    // Timestamp is the only indexed non-key column of VehicleTelemetry. Filtering
                    // or ordering rows by time can use this index instead of scanning the table.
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

                    // DimensionResolution and HeadingResolution are decimals kept as TEXT, which
                    // preserves their exact digits. Any ordering or comparison done inside SQL,
                    // however, works on the text and not on the number.
                    b.Property<decimal>("DimensionResolution")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("HeadingResolution")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("SiteId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // SiteId is the required foreign key to Sites defined below, and it is
                    // indexed.
                    b.HasIndex("SiteId");

                    b.ToTable("VoxelMap", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Descriptor is a primitive collection, so the whole list is serialised into
                    // one TEXT column as a JSON array. Because it is required, a feature with no
                    // descriptor values must store an empty list rather than null.
                    b.PrimitiveCollection<string>("Descriptor")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Heading, Score and the X, Y, Z coordinates are decimals stored as TEXT, the
                    // same as the VoxelMap resolutions above.
                    b.Property<decimal>("Heading")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastObserved")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("Score")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("ServerTimestamp")
                        .HasColumnType("TEXT");

                    // VoxelMapId is the required foreign key to VoxelMap that is wired up in the
                    // second pass.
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

                    // AssetBundleId is a non-nullable GUID, so every VehicleType must reference an
                    // asset bundle. This is enforced by the required relationship configured
                    // below.
                    b.Property<Guid>("AssetBundleId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("AssetBundleId");

                    b.ToTable("VehicleType", (string)null);
                });

            // The second pass revisits entities to add owned types and relationships. These can
            // refer to any entity declared in the first pass, regardless of order.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
                {
                    // Bundle is owned without ToJson, so its ETag and Url become ordinary columns
                    // of the AssetBundles row. Its key, AssetBundleId, is the owner's Id. Url is
                    // required, while ETag may be null.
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

                    // Because this navigation is required, an AssetBundle cannot be saved without
                    // its Bundle values.
                    b.Navigation("Bundle")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
                {
                    // ToJson stores the owned Vector3 as one JSON document in a TEXT column named
                    // Offset on the CameraSettings row, instead of as separate X, Y, Z columns.
                    // The CameraSettingsSerialNumber key is the owner's key and is not written
                    // into the JSON.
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

                    // Rotation and Skew both use the Quaternion type, but each is a separate owned
                    // navigation with its own JSON column of W, X, Y, Z floats.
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

                    // All three transforms are required, so every CameraSettings row carries a
                    // non-null Offset, Rotation and Skew document.
                    b.Navigation("Offset")
                        .IsRequired();

                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Skew")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
                {
                    // OdometryData keeps its last rotation and translation the same way as
                    // CameraSettings: as JSON columns on its own row, keyed by the owner's Id.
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

                    // Both are required, so an odometry row cannot be saved without a last
                    // rotation and a last translation.
                    b.Navigation("LastRotation")
                        .IsRequired();

                    b.Navigation("LastTranslation")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    // The link to AssetBundle is optional because AssetBundleId is nullable.
                    // WithMany() without a name gives AssetBundle no collection of its sites.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId");

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    // VehicleEvent's Rotation and Translation are JSON columns on the
                    // VehicleEvents row. They sit beside the Properties column added by Up.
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

                    // Neither navigation is marked required, so an event can be stored with no
                    // Rotation or Translation, and the JSON column then holds NULL.
                    b.Navigation("Rotation");

                    b.Navigation("Translation");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
                {
                    // VehicleTelemetry owns five value objects, all stored as JSON columns on the
                    // telemetry row and keyed by its GUID Id.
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

                    // AngularVelocity, LinearAcceleration and MagneticField are optional, while
                    // Rotation and Translation below are required. A telemetry row therefore
                    // always has a rotation and a translation but may lack any of the other three
                    // vectors.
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
                    // Every VoxelMap needs a Site, and the navigation exists only on Site's side,
                    // as VoxelMaps. NoAction means the database does not cascade a site delete to
                    // its maps, so those maps have to be handled before their site is removed.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.Site", null)
                        .WithMany("VoxelMaps")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
                {
                    // Each feature belongs to exactly one map, and both sides can navigate:
                    // VoxelMap to Features and the feature back to VoxelMap. As with sites,
                    // deleting a map does not cascade to its features in the database.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.VoxelMap", "VoxelMap")
                        .WithMany("Features")
                        .HasForeignKey("VoxelMapId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.Navigation("VoxelMap");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
                {
                    // A required link with NoAction: every VehicleType points at an existing
                    // AssetBundle, and deleting a bundle does not remove the vehicle types that
                    // use it. AssetBundle has no collection of its vehicle types.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId")
                        .OnDelete(DeleteBehavior.NoAction)
                        .IsRequired();

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    // The collection ends of the relationships are recorded in this final pass,
                    // after every relationship above has been defined.
                    b.Navigation("VoxelMaps");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    // Features is the collection side of the VoxelMapFeature relationship
                    // configured above.
                    b.Navigation("Features");
                });
#pragma warning restore 612, 618
        }
    }
}

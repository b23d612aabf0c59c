#pragma warning disable CA1814, CS8632
namespace Fenlevan.Edge.Server.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Fenlevan.Edge.Server.Database;

    /// <inheritdoc />
    [DbContext(typeof(ApplicationDbContext))]
    [Migration("20251125220040_removedStateInfo")]
    public class removedStateInfo : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping a table deletes its rows along with it, so any camera settings stored here
            // are gone once Up runs, and Down cannot restore them.
            migrationBuilder.DropTable(
                name: "CameraSettings");

            // StateEntry has no foreign key to or from CameraSettings in the schema rebuilt by
            // Down, so neither drop depends on the other having run first.
            migrationBuilder.DropTable(
                name: "StateEntry");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rollback path: the table comes back with the same column names and SQLite storage
            // classes, where booleans are stored as INTEGER and strings as TEXT.
            migrationBuilder.CreateTable(
                name: "CameraSettings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PositioningEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    PositioningFocusDistance = table.Column<string>(type: "TEXT", nullable: false),
                    PositioningShutterSpeed = table.Column<string>(type: "TEXT", nullable: false),
                    SerialNumber = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key is SerialNumber rather than Id, so a second settings row with a
                    // serial number already present fails on insert, giving one row per camera
                    // serial number.
                    table.PrimaryKey("PK_CameraSettings", x => x.SerialNumber);
                });

            // StateEntry stores each value as TEXT next to a Type column, and SessionId is a
            // DateTime that the SQLite provider writes as TEXT.
            migrationBuilder.CreateTable(
                name: "StateEntry",
                columns: table => new
                {
                    Key = table.Column<string>(type: "TEXT", nullable: false),
                    SessionId = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Type = table.Column<string>(type: "TEXT", nullable: false),
                    Value = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Only Key forms the primary key, and SessionId is not part of it. For
                    // example, saving key "x" for one session and then key "x" for another
                    // collides on the second insert rather than adding a second row.
                    table.PrimaryKey("PK_StateEntry", x => x.Key);
                });

            // The index refers to CameraSettings, so it has to follow that table's creation.
            // Because PositioningEnabled is a boolean, the unique constraint permits at most two
            // rows: one with true and one with false.
            migrationBuilder.CreateIndex(
                name: "IX_CameraSettings_PositioningEnabled",
                table: "CameraSettings",
                column: "PositioningEnabled",
                unique: true);
        }

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the Entity Framework Core product version that this target model was built
            // with.
            modelBuilder
                .HasAnnotation("ProductVersion", "9.0.10");

            // AssetBundle has only its Guid key as a plain column here. Its remaining data comes
            // from the owned Bundle type, which is configured further down.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
                {
                    // ValueGeneratedOnAdd marks the Guid as produced by Entity Framework when a
                    // new entity is added without a key set, so callers do not have to assign it.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AssetBundles");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Nullable Guid, so a Site may exist without an asset bundle. The relationship
                    // that uses this column is set up later in the method.
                    b.Property<Guid?>("AssetBundleId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Stored as INTEGER because SQLite has no boolean type; false is 0 and true is
                    // 1.
                    b.Property<bool>("Selected")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Indexes the foreign key column used by the Site to AssetBundle relationship.
                    b.HasIndex("AssetBundleId");

                    b.ToTable("Sites");
                });

            // User is keyed by UserName instead of a generated id, so code that inserts a user
            // must supply a name, and each name can appear only once.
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

                    // Only a hash of the PIN is stored in this required column.
                    b.Property<string>("PinHash")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("UserName");

                    // The null second argument leaves the schema unset, so the table lives in the
                    // database's default schema.
                    b.ToTable("User", (string)null);
                });

            // VehicleEvent keeps its scalar fields as columns, while Rotation and Translation are
            // mapped further down as JSON columns of this same table.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CameraSessionId")
                        .HasColumnType("TEXT");

                    // Nullable, so an event can exist without a correlation key. No relationship
                    // to VehicleEventCorrelation is configured in this model.
                    b.Property<Guid?>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Localized")
                        .HasColumnType("INTEGER");

                    // Required TEXT column, so every event must carry a Properties string, even an
                    // empty one.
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

            // VehicleEventCorrelation is keyed on Type alone, so the table holds at most one
            // CorrelationKey for each distinct Type value.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEventCorrelation", b =>
                {
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.HasKey("Type");

                    b.ToTable("VehicleEventCorrelation", (string)null);
                });

            // VehicleTelemetry holds optional sensor readings as nullable columns. Its vector and
            // rotation values are stored as JSON, as configured further down.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Nullable REAL columns such as this one can stay empty when a reading is not
                    // present in a sample.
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

                    // Odometer is a nullable long mapped to SQLite INTEGER, which holds 64-bit
                    // values without loss.
                    b.Property<long?>("Odometer")
                        .HasColumnType("INTEGER");

                    b.Property<float?>("Temperature")
                        .HasColumnType("REAL");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // An index on Timestamp lets filtering and ordering by time use the index
                    // instead of scanning the whole table.
                    b.HasIndex("Timestamp");

                    b.ToTable("VehicleTelemetry", (string)null);
                });

            // VoxelMap belongs to a Site through SiteId and holds the resolutions and delete
            // threshold for its features.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    // Unlike the other generated keys, this int key has no ValueGeneratedOnAdd, so
                    // the inserting code must assign the Id itself.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    // The SQLite provider stores a TimeSpan as TEXT.
                    b.Property<TimeSpan>("DeleteThreshold")
                        .HasColumnType("TEXT");

                    // Decimals are kept as TEXT so the SQLite provider does not lose precision by
                    // converting them to REAL.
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

                    // A primitive collection is stored as a JSON array inside this single required
                    // TEXT column rather than in a separate table.
                    b.PrimitiveCollection<string>("Descriptor")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LastObserved")
                        .HasColumnType("TEXT");

                    b.Property<float>("Score")
                        .HasColumnType("REAL");

                    // Nullable, so a feature can be stored before any server timestamp has been
                    // assigned to it.
                    b.Property<DateTime?>("ServerTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Synchronized")
                        .HasColumnType("INTEGER");

                    // Foreign key to VoxelMap.Id, the int key that the caller assigns.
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

            // VehicleType lives in the ValueObjects namespace but is mapped as a full entity with
            // its own generated key and table.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // A non-nullable Guid, so every vehicle type must reference an asset bundle.
                    // The relationship later in the method makes this required.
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
                    // Bundle is owned by AssetBundle without ToJson, so its properties are split
                    // into extra columns of the same AssetBundles row. They share that row's key
                    // through AssetBundleId.
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.Models.StorageObject", "Bundle", b1 =>
                        {
                            b1.Property<Guid>("AssetBundleId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("ContentType")
                                .HasColumnType("TEXT");

                            b1.Property<string>("ETag")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Url")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            // The owned type's key is its owner's key, so each AssetBundle has at
                            // most one Bundle.
                            b1.HasKey("AssetBundleId");

                            b1.ToTable("AssetBundles");

                            b1.WithOwner()
                                .HasForeignKey("AssetBundleId");
                        });

                    // Marking the navigation required means an AssetBundle must always have its
                    // Bundle, and Url within it is required too.
                    b.Navigation("Bundle")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    // WithMany has no inverse collection, so an AssetBundle does not list its
                    // Sites. No cascade is configured, so deleting a bundle does not remove the
                    // sites that reference it.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId");

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    // ToJson makes Rotation a single JSON column in VehicleEvents holding W, X, Y
                    // and Z, instead of four separate columns.
                    b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Rotation", b1 =>
                        {
                            // VehicleEventId is the owned type's key and points back to the owning
                            // event row. It is not written as a separate column, because the JSON
                            // sits in the owner's row.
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

                    // Translation uses the same JSON mapping with X, Y and Z only.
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

                    // Neither navigation is marked required, so an event's Rotation or Translation
                    // JSON column may be null.
                    b.Navigation("Rotation");

                    b.Navigation("Translation");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
                {
                    // Each of the five owned values of telemetry becomes its own JSON column in
                    // VehicleTelemetry, keyed back to the row through VehicleTelemetryId.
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

                    // The Quaternion type is mapped again here. Each owner configures its own
                    // copy, so the mapping used for VehicleEvent does not carry over.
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

                    // AngularVelocity, LinearAcceleration and MagneticField are optional, so their
                    // JSON columns may be null.
                    b.Navigation("AngularVelocity");

                    b.Navigation("LinearAcceleration");

                    b.Navigation("MagneticField");

                    // Rotation and Translation are required, so every telemetry row must have
                    // both.
                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Translation")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    // A required cascade relationship: deleting a Site deletes its VoxelMaps.
                    // Together with the feature rule below, deleting one site with two maps of 100
                    // features each removes 2 maps and 200 features.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.Site", "Site")
                        .WithMany("VoxelMaps")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Site");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
                {
                    // Cascade again, so deleting a VoxelMap deletes all of its features, and a
                    // feature cannot exist without a map.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.VoxelMap", "VoxelMap")
                        .WithMany("Features")
                        .HasForeignKey("VoxelMapId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("VoxelMap");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
                {
                    // Deleting an AssetBundle cascades to every VehicleType that references it,
                    // unlike Sites, which only hold an optional reference.
                    b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("AssetBundle");
                });

            // The VoxelMaps collection is named after the relationship it is the inverse of has
            // been configured above.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
                {
                    b.Navigation("VoxelMaps");
                });

            // Features is the inverse collection of the VoxelMapFeature to VoxelMap relationship
            // defined earlier.
            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
                {
                    b.Navigation("Features");
                });
#pragma warning restore 612, 618
        }
    }
}

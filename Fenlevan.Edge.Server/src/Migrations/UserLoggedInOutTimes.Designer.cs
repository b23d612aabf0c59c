#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Fenlevan.Edge.Server.Database.ApplicationDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20260316032110_UserLoggedInOutTimes")]
    partial class UserLoggedInOutTimes
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(Microsoft.EntityFrameworkCore.ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the EF Core version that produced this model; it is metadata for the tooling
            // and has no effect on the database schema.
            modelBuilder.HasAnnotation("ProductVersion", "9.0.10");

            // Only the key is declared here; the Bundle object it owns is mapped further down and
            // is stored in this same AssetBundles table.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.AssetBundle", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AssetBundles");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.LocalizationSession", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<System.Guid>("CameraSessionId")
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime?>("EndTime")
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime>("StartTime")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // A null schema with an explicit name pins the table to "LocalizationSession",
                    // unlike the plural names used for Sites and AssetBundles.
                    b.ToTable("LocalizationSession", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.Site", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Nullable key, so a site may exist without an asset bundle; the relationship
                    // below declares no delete behaviour.
                    b.Property<System.Guid?>("AssetBundleId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // SQLite has no boolean type, so bool values are stored as INTEGER 0 or 1.
                    b.Property<bool>("Selected")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AssetBundleId");

                    b.ToTable("Sites");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.User", b =>
                {
                    // UserName is the primary key and is not generated, so each row must be given
                    // a distinct user name before it is inserted.
                    b.Property<string>("UserName")
                        .HasColumnType("TEXT");

                    b.Property<string>("FirstName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("LastName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Stored as TEXT because SQLite has no date type; null means no time has been
                    // recorded yet. This snapshot must match the columns added in Up.
                    b.Property<System.DateTime?>("LoggedIn")
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime?>("LoggedOut")
                        .HasColumnType("TEXT");

                    // Required, so a user row cannot be saved without a PIN hash.
                    b.Property<string>("PinHash")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("UserName");

                    b.ToTable("User", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VehicleEventCorrelation", b =>
                {
                    // Type is the primary key, so the table keeps at most one correlation key for
                    // each event type value.
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<System.Guid>("CorrelationKey")
                        .HasColumnType("TEXT");

                    // A second row with the same Type value breaks this key, so storing a new
                    // correlation for a type means updating its row.
                    b.HasKey("Type");

                    b.ToTable("VehicleEventCorrelation", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VehicleTelemetry", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Sensor readings are nullable floats stored as REAL; null means the value was
                    // not present in that sample.
                    b.Property<float?>("AmbientAirPressure")
                        .HasColumnType("REAL");

                    b.Property<string>("AssetId")
                        .HasColumnType("TEXT");

                    b.Property<System.Guid>("CameraSessionId")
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

                    // A long maps to SQLite INTEGER, which holds 64-bit values, so large odometer
                    // counts keep their full range.
                    b.Property<long?>("Odometer")
                        .HasColumnType("INTEGER");

                    b.Property<float?>("Temperature")
                        .HasColumnType("REAL");

                    b.Property<System.DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Index on Timestamp so telemetry can be looked up or trimmed by time without
                    // a full table scan.
                    b.HasIndex("Timestamp");

                    b.ToTable("VehicleTelemetry", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VoxelMap", b =>
                {
                    // No ValueGeneratedOnAdd here, unlike the Guid keys, so the caller must supply
                    // each VoxelMap Id.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    // SQLite has no interval type, so the TimeSpan is kept as TEXT.
                    b.Property<System.TimeSpan>("DeleteThreshold")
                        .HasColumnType("TEXT");

                    // Decimals are stored as TEXT, so SQLite compares and sorts them as strings,
                    // not numbers, in queries run inside the database.
                    b.Property<decimal>("DimensionResolution")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("HeadingResolution")
                        .HasColumnType("TEXT");

                    b.Property<System.Guid>("SiteId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("SiteId");

                    b.ToTable("VoxelMap", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VoxelMapFeature", b =>
                {
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // A primitive collection is stored as one TEXT column, serialized as JSON,
                    // rather than in a child table.
                    b.PrimitiveCollection<string>("Descriptor")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime>("LastObserved")
                        .HasColumnType("TEXT");

                    b.Property<float>("Score")
                        .HasColumnType("REAL");

                    // Nullable; a null server timestamp sits alongside the Synchronized flag
                    // below.
                    b.Property<System.DateTime?>("ServerTimestamp")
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

            // This type is mapped as an entity with its own table and key even though its
            // namespace says ValueObjects.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.ValueObjects.VehicleType", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<System.Guid>("AssetBundleId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("AssetBundleId");

                    b.ToTable("VehicleType", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<System.Guid>("CameraSessionId")
                        .HasColumnType("TEXT");

                    // Nullable, so an event may carry no correlation key.
                    b.Property<System.Guid?>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Localized")
                        .HasColumnType("INTEGER");

                    // Required TEXT column, so every event must be given a Properties string, even
                    // an empty one.
                    b.Property<string>("Properties")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<System.DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("VehicleEvents", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.AssetBundle", b =>
                {
                    // An owned type with no ToJson is split into columns of the owner's
                    // AssetBundles table; its key is also the key of the owning row.
                    b.OwnsOne("Fenlevan.Edge.Server.Database.Models.StorageObject", "Bundle", b1 =>
                        {
                            b1.Property<System.Guid>("AssetBundleId")
                                .HasColumnType("TEXT");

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

                    // Required navigation, so an AssetBundle cannot be saved without its Bundle
                    // object.
                    b.Navigation("Bundle")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.LocalizationSession", b =>
                {
                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "PositionDifference", b1 =>
                        {
                            b1.Property<System.Guid>("LocalizationSessionId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("LocalizationSessionId");

                            b1.ToTable("LocalizationSession");

                            // ToJson stores the whole owned Vector3 as a single JSON document in a
                            // "PositionDifference" column instead of one column per axis.
                            b1.ToJson("PositionDifference");

                            // The owner's Id doubles as the owned object's key, so each session
                            // has exactly one position difference.
                            b1.WithOwner()
                                .HasForeignKey("LocalizationSessionId");
                        });

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Quaternion", "RotationDifference", b1 =>
                        {
                            b1.Property<System.Guid>("LocalizationSessionId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("W")
                                .HasColumnType("REAL");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("LocalizationSessionId");

                            b1.ToTable("LocalizationSession");

                            b1.ToJson("RotationDifference");

                            b1.WithOwner()
                                .HasForeignKey("LocalizationSessionId");
                        });

                    // Both differences are required, so a session cannot be saved without position
                    // and rotation values.
                    b.Navigation("PositionDifference")
                        .IsRequired();

                    b.Navigation("RotationDifference")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.Site", b =>
                {
                    // No OnDelete is given for this optional link; the database default applies
                    // when a referenced bundle is deleted.
                    b.HasOne("Fenlevan.Edge.Server.Database.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId");

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VehicleTelemetry", b =>
                {
                    // Every Vector3 and Quaternion on telemetry is stored as its own JSON column
                    // in the VehicleTelemetry table, keyed by the owning row.
                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "AngularVelocity", b1 =>
                        {
                            b1.Property<System.Guid>("VehicleTelemetryId")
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "LinearAcceleration", b1 =>
                        {
                            b1.Property<System.Guid>("VehicleTelemetryId")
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "MagneticField", b1 =>
                        {
                            b1.Property<System.Guid>("VehicleTelemetryId")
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Quaternion", "Rotation", b1 =>
                        {
                            b1.Property<System.Guid>("VehicleTelemetryId")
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "Translation", b1 =>
                        {
                            b1.Property<System.Guid>("VehicleTelemetryId")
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

                    // The three sensor vectors are optional and may be missing from a row;
                    // Rotation and Translation below are required.
                    b.Navigation("AngularVelocity");

                    b.Navigation("LinearAcceleration");

                    b.Navigation("MagneticField");

                    b.Navigation("Rotation")
                        .IsRequired();

                    b.Navigation("Translation")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VoxelMap", b =>
                {
                    // Cascade: deleting a Site deletes its voxel maps, which in turn delete their
                    // features.
                    b.HasOne("Fenlevan.Edge.Server.Database.Models.Site", "Site")
                        .WithMany("VoxelMaps")
                        .HasForeignKey("SiteId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Site");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VoxelMapFeature", b =>
                {
                    // Cascade: deleting a VoxelMap deletes all of its features.
                    b.HasOne("Fenlevan.Edge.Server.Database.Models.VoxelMap", "VoxelMap")
                        .WithMany("Features")
                        .HasForeignKey("VoxelMapId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("VoxelMap");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.ValueObjects.VehicleType", b =>
                {
                    // Required with cascade, so deleting an AssetBundle deletes every VehicleType
                    // that points at it.
                    b.HasOne("Fenlevan.Edge.Server.Database.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId")
                        .OnDelete(Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    // The pose is stored as two JSON columns on VehicleEvents.
                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Quaternion", "Rotation", b1 =>
                        {
                            b1.Property<System.Guid>("VehicleEventId")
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "Translation", b1 =>
                        {
                            b1.Property<System.Guid>("VehicleEventId")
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

                    // Neither navigation is marked required, so an event may be saved with no
                    // rotation or translation.
                    b.Navigation("Rotation");

                    b.Navigation("Translation");
                });

            // This is the inverse side of the relationship declared on VoxelMap; it adds no new
            // column.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.Site", b =>
                {
                    b.Navigation("VoxelMaps");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VoxelMap", b =>
                {
                    b.Navigation("Features");
                });
#pragma warning restore 612, 618
        }
    }
}

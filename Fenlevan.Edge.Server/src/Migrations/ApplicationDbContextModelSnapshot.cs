/*
 * Describes to Entity Framework Core the full database model left by the migrations so far, for an
 * SQLite store, as the TEXT, INTEGER and REAL column types show. When a new migration is added,
 * the tooling compares the DbContext's current model with what BuildModel builds here and emits
 * only the differences, so this snapshot has to stay in step with the migrations. BuildModel works
 * in three passes: first each entity's scalar columns, keys, indexes and table; then its owned
 * value objects and foreign-key relationships; last the collection navigations that those
 * relationships point back to. Owned vectors and quaternions are stored as JSON columns in their
 * owner's row, while the owned storage object becomes plain columns of AssetBundles.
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
    [DbContext(typeof(ApplicationDbContext))]
    partial class ApplicationDbContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// Called by the migrations tooling, not by application code. Entities are named by string,
        /// so this method needs no reference to the model classes and keeps describing the schema
        /// as the migrations left it even if those classes change.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records the Entity Framework Core version the snapshot was written with; it is
            // metadata only and creates no schema.
            modelBuilder.HasAnnotation("ProductVersion", "9.0.10");

            // Only the key is declared here; the rest of an AssetBundle row comes from its owned
            // Bundle object in the second pass. The Guid key is ValueGeneratedOnAdd, so EF assigns
            // a new Guid on insert when the key is still empty, and SQLite stores it as TEXT.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.AssetBundle", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // The AssetBundles table also receives the owned Bundle columns declared
                    // further down, so one row holds both.
                    b.ToTable("AssetBundles");
                });

            // CameraSessionId is a plain Guid column with no relationship declared, so the
            // database enforces nothing about which camera session it names; the CameraSessionId
            // columns of VehicleTelemetry and VehicleEvents are the same.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.LocalizationSession", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CameraSessionId")
                        .HasColumnType("TEXT");

                    // EndTime is nullable while StartTime is not, so a session row can be stored
                    // before its end is known.
                    b.Property<DateTime?>("EndTime")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("StartTime")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // A null schema leaves the table in the default schema, the only one SQLite
                    // has; tables declared with the one-argument ToTable end up the same way.
                    b.ToTable("LocalizationSession", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.Site", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AssetBundleId is nullable, which makes the link to a bundle optional; the
                    // relationship itself is set in the second pass.
                    b.Property<Guid?>("AssetBundleId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // bool maps to an SQLite INTEGER holding 0 or 1.
                    b.Property<bool>("Selected")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // The index on AssetBundleId is the one EF creates for that foreign key.
                    b.HasIndex("AssetBundleId");

                    b.ToTable("Sites");
                });

            // Keyed by UserName with no value generation, so the application must supply a
            // username for each row, and a second insert with the same name fails on the primary
            // key.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.User", b =>
                {
                    b.Property<string>("UserName")
                        .HasColumnType("TEXT");

                    b.Property<string>("FirstName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("LastName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    // Both login timestamps are nullable, so a user with no recorded login or
                    // logout has NULL here.
                    b.Property<DateTime?>("LoggedIn")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("LoggedOut")
                        .HasColumnType("TEXT");

                    // PinHash is NOT NULL, so a user row cannot be written without it.
                    b.Property<string>("PinHash")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("UserName");

                    b.ToTable("User", (string)null);
                });

            // The integer Type is the primary key and is not generated, so the table holds at most
            // one CorrelationKey per Type value; storing a new key for a type means updating that
            // row rather than inserting another.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VehicleEventCorrelation", b =>
                {
                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.HasKey("Type");

                    b.ToTable("VehicleEventCorrelation", (string)null);
                });

            // Nullable readings such as pressure, heading, odometer and temperature let a row be
            // saved when a reading is absent, whereas HasLoad, Localized, HeadingState and
            // MotionState always need a value.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VehicleTelemetry", b =>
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

                    // HeadingState and MotionState are plain integers; nothing in the schema
                    // limits which numbers may appear.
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

                    // Odometer uses long, which fits SQLite's 64-bit INTEGER.
                    b.Property<long?>("Odometer")
                        .HasColumnType("INTEGER");

                    b.Property<float?>("Temperature")
                        .HasColumnType("REAL");

                    b.Property<DateTime>("Timestamp")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // This non-unique index supports time-range filters and ordering. The SQLite
                    // provider writes DateTime as text in a fixed sortable form, so text order
                    // matches time order as long as every value is written the same way.
                    b.HasIndex("Timestamp");

                    b.ToTable("VehicleTelemetry", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VoxelMap", b =>
                {
                    // This int Id has no ValueGeneratedOnAdd, so the application chooses each
                    // map's key instead of the database numbering it.
                    b.Property<int>("Id")
                        .HasColumnType("INTEGER");

                    // The SQLite provider stores TimeSpan and decimal as TEXT; values round-trip
                    // exactly, but comparisons or ordering done in SQL on the decimal columns are
                    // not numeric.
                    b.Property<TimeSpan>("DeleteThreshold")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("DimensionResolution")
                        .HasColumnType("TEXT");

                    b.Property<decimal>("HeadingResolution")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("SiteId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Index backing the required SiteId foreign key, whose cascade rule is set in
                    // the second pass.
                    b.HasIndex("SiteId");

                    b.ToTable("VoxelMap", (string)null);
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VoxelMapFeature", b =>
                {
                    // ValueGeneratedOnAdd on an INTEGER key lets SQLite assign the Id on insert,
                    // and EF reads it back after SaveChanges.
                    b.Property<long>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

#pragma warning disable CS0612, CS0618
                    b.PrimitiveCollection<string>("Descriptor")
                        .IsRequired()
                        .HasColumnType("TEXT");
#pragma warning restore CS0612, CS0618

                    b.Property<DateTime>("LastObserved")
                        .HasColumnType("TEXT");

                    b.Property<float>("Score")
                        .HasColumnType("REAL");

                    // ServerTimestamp is nullable and Synchronized is a separate flag; the schema
                    // does not tie the two together.
                    b.Property<DateTime?>("ServerTimestamp")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Synchronized")
                        .HasColumnType("INTEGER");

                    // VoxelMapId is an int to match VoxelMap's int key; its relationship and
                    // cascade delete are set in the second pass.
                    b.Property<int>("VoxelMapId")
                        .HasColumnType("INTEGER");

                    // Position and yaw are non-null REAL columns. SQLite keeps REAL as 8-byte
                    // doubles, so writing a float widens it exactly and reading narrows it back,
                    // and values round-trip unchanged.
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

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.ValueObjects.VehicleType", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AssetBundleId here is non-nullable and its relationship cascades, unlike
                    // Site's optional link, so each vehicle type must reference an existing bundle
                    // and is removed along with it.
                    b.Property<Guid>("AssetBundleId")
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
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CameraSessionId")
                        .HasColumnType("TEXT");

                    // CorrelationKey is a nullable Guid with no relationship declared, so it is
                    // not checked against VehicleEventCorrelation rows.
                    b.Property<Guid?>("CorrelationKey")
                        .HasColumnType("TEXT");

                    b.Property<bool>("Localized")
                        .HasColumnType("INTEGER");

                    // Properties is a required TEXT column whose content format the schema does
                    // not constrain.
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

            // Second pass, covering owned types and relationships. Bundle is a StorageObject split
            // into extra columns of the AssetBundles row itself, which is why its key
            // AssetBundleId is also the foreign key back to the owner; no separate table or join
            // is involved.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.AssetBundle", b =>
                {
                    b.OwnsOne("Fenlevan.Edge.Server.Database.Models.StorageObject", "Bundle", b1 =>
                        {
                            b1.Property<Guid>("AssetBundleId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("ContentType")
                                .HasColumnType("TEXT");

                            b1.Property<string>("ETag")
                                .HasColumnType("TEXT");

                            // Url is required while ContentType and ETag may be null.
                            b1.Property<string>("Url")
                                .IsRequired()
                                .HasColumnType("TEXT");

                            b1.HasKey("AssetBundleId");

                            b1.ToTable("AssetBundles");

                            b1.WithOwner()
                                .HasForeignKey("AssetBundleId");
                        });

                    // Marking Bundle required lets its required columns be NOT NULL; an optional
                    // dependent sharing the owner's table would need its columns nullable so an
                    // absent bundle could be told apart.
                    b.Navigation("Bundle")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.LocalizationSession", b =>
                {
                    // ToJson stores the Vector3 as a JSON object in one TEXT column named
                    // PositionDifference instead of one column per component; the
                    // LocalizationSessionId key is the owner's Id and is not written into the
                    // JSON.
                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "PositionDifference", b1 =>
                        {
                            b1.Property<Guid>("LocalizationSessionId")
                                .HasColumnType("TEXT");

                            b1.Property<float>("X")
                                .HasColumnType("REAL");

                            b1.Property<float>("Y")
                                .HasColumnType("REAL");

                            b1.Property<float>("Z")
                                .HasColumnType("REAL");

                            b1.HasKey("LocalizationSessionId");

                            b1.ToTable("LocalizationSession");

                            b1.ToJson("PositionDifference");

                            b1.WithOwner()
                                .HasForeignKey("LocalizationSessionId");
                        });

                    // RotationDifference works the same way, holding the four quaternion
                    // components W, X, Y and Z in its JSON object.
                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Quaternion", "RotationDifference", b1 =>
                        {
                            b1.Property<Guid>("LocalizationSessionId")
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

                    // Both differences are required, so their JSON columns are NOT NULL and a
                    // session cannot be saved without them.
                    b.Navigation("PositionDifference")
                        .IsRequired();

                    b.Navigation("RotationDifference")
                        .IsRequired();
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.Site", b =>
                {
                    // WithMany() gives AssetBundle no collection of Sites, and no OnDelete is
                    // declared, so deleting a bundle is not set to cascade to the sites that use
                    // it.
                    b.HasOne("Fenlevan.Edge.Server.Database.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId");

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VehicleTelemetry", b =>
                {
                    // Each of the five owned value objects below becomes its own JSON column on
                    // the VehicleTelemetry row, keyed by the telemetry Id and sharing that row's
                    // table.
                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "AngularVelocity", b1 =>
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "LinearAcceleration", b1 =>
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "MagneticField", b1 =>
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Quaternion", "Rotation", b1 =>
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "Translation", b1 =>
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
                    // JSON columns accept NULL, while Rotation and Translation below must always
                    // be present.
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
                    // Each VoxelMap needs a Site, and deleting a Site deletes its voxel maps;
                    // together with the cascade on VoxelMapFeature, removing one Site also removes
                    // every feature of those maps.
                    b.HasOne("Fenlevan.Edge.Server.Database.Models.Site", "Site")
                        .WithMany("VoxelMaps")
                        .HasForeignKey("SiteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Site");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VoxelMapFeature", b =>
                {
                    // Deleting a VoxelMap deletes all of its features, which may be many rows in
                    // one operation.
                    b.HasOne("Fenlevan.Edge.Server.Database.Models.VoxelMap", "VoxelMap")
                        .WithMany("Features")
                        .HasForeignKey("VoxelMapId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("VoxelMap");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.ValueObjects.VehicleType", b =>
                {
                    b.HasOne("Fenlevan.Edge.Server.Database.Models.AssetBundle", "AssetBundle")
                        .WithMany()
                        .HasForeignKey("AssetBundleId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("AssetBundle");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
                {
                    // Unlike on VehicleTelemetry, Rotation and Translation are optional here, so
                    // an event row may hold NULL in either pose JSON column.
                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Quaternion", "Rotation", b1 =>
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

                    b.OwnsOne("Fenlevan.Edge.Server.Database.ValueObjects.Vector3", "Translation", b1 =>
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

            // Third pass: the collection navigations Site.VoxelMaps and VoxelMap.Features can only
            // be registered after the relationships that define them, so these blocks have to stay
            // after the relationship pass.
            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.Site", b =>
                {
                    b.Navigation("VoxelMaps");
                });

            modelBuilder.Entity("Fenlevan.Edge.Server.Database.Models.VoxelMap", b =>
                {
                    // Features lets code reach a map's features through the map, while the foreign
                    // key itself is VoxelMapFeature.VoxelMapId.
                    b.Navigation("Features");
                });
#pragma warning restore 612, 618
        }
    }
}

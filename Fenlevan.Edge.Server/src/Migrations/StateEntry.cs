/*
 * Creates the StateEntry table when applied and drops it when reverted, and records the complete
 * entity model as it stands after this step. Up and Down are the apply and revert paths that EF
 * Core's migration runner calls. BuildTargetModel is a snapshot of every mapped entity, not only
 * StateEntry, and EF compares it with later model changes to work out the next migration. It first
 * declares each entity's scalar properties, keys and indexes, then adds owned types and
 * relationships, and finally the inverse collection navigations.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
#nullable disable
namespace Fenlevan.Edge.Server.Migrations
{
/// <summary>
/// The DbContext attribute binds this migration to ApplicationDbContext. The Migration attribute's
/// identifier is what EF sorts on to order this step among the others and what it writes to its
/// history table once the step is applied.
/// </summary>
[DbContext(typeof(global::Fenlevan.Edge.Server.Database.ApplicationDbContext))]
[Migration("20250710052219_StateEntry")]
public class StateEntry : Migration
{

	/// <summary>
	/// Adds one table whose four columns are all non-nullable. Inserting a row with a missing
	/// Value, TypeName or LastUpdated therefore fails at the database, and LastUpdated is a
	/// DateTime held in a TEXT column.
	/// </summary>
	protected override void Up(MigrationBuilder migrationBuilder)
	{
		// The property names of the anonymous object become the column names. Key, Value, TypeName
		// and LastUpdated here must match the StateEntry entity declared in BuildTargetModel.
		migrationBuilder.CreateTable(name: "StateEntry", columns: table => new
		{
			Key = table.Column<string>(type: "TEXT", nullable: false), Value = table.Column<string>(type: "TEXT", nullable: false), TypeName = table.Column<string>(type: "TEXT", nullable: false), LastUpdated = table.Column<DateTime>(type: "TEXT", nullable: false)
		}, constraints: table =>
		{
			// Key alone is the primary key, so each key string can appear only once. Saving a
			// second row with the same Key as an insert fails instead of overwriting the first.
			table.PrimaryKey(name: "PK_StateEntry", x => x.Key);
		});
	}

	/// <inheritdoc />
	protected override void Down(MigrationBuilder migrationBuilder)
	{
		// Dropping the table discards every stored row, so reverting this step does not preserve
		// its data.
		migrationBuilder.DropTable(name: "StateEntry");
	}

	/// <inheritdoc />
	protected override void BuildTargetModel(ModelBuilder modelBuilder)
	{
		modelBuilder.HasAnnotation("ProductVersion", "9.0.6");
		// Repeated Entity calls with the same type name configure one entity type. This first
		// block for AssetBundle sets only its key and table, and its owned Bundle part is added in
		// the second block further down.
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
		{
			b.Property<Guid>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");
			b.HasKey("Id");
			b.ToTable("AssetBundles");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
		{
			// SerialNumber is both the key and database-generated on insert.
			b.Property<int>("SerialNumber").ValueGeneratedOnAdd().HasColumnType("INTEGER");
			b.Property<bool>("PositioningEnabled").HasColumnType("INTEGER");
			b.HasKey("SerialNumber");
			// The unique index covers a single boolean column. At most one row can hold true and
			// at most one can hold false, so a third CameraSettings row cannot be stored.
			b.HasIndex("PositioningEnabled").IsUnique();
			b.ToTable("CameraSettings");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
		{
			// No ValueGeneratedOnAdd appears on this key, unlike Guid keys such as AssetBundle.Id.
			// The application must assign Id itself, and the same applies to VoxelMap.Id and
			// VehicleEventCorrelation.Type.
			b.Property<int>("Id").HasColumnType("INTEGER");
			b.Property<long>("CumulativeDistance").HasColumnType("INTEGER");
			b.Property<DateTime>("LastUpdated").HasColumnType("TEXT");
			b.HasKey("Id");
			b.ToTable("OdometryData");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
		{
			b.Property<Guid>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");
			// The nullable foreign key makes a Site's asset bundle optional. The relationship
			// itself is configured in the later Site block.
			b.Property<Guid?>("AssetBundleId").HasColumnType("TEXT");
			b.Property<string>("Name").IsRequired().HasColumnType("TEXT");
			b.Property<bool>("Selected").HasColumnType("INTEGER");
			b.HasKey("Id");
			b.HasIndex("AssetBundleId");
			b.ToTable("Sites");
		});
		// Mirrors the table that Up creates: a string key that is never generated, plus three
		// required columns. LastUpdated is not marked required only because a DateTime cannot be
		// null.
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.StateEntry", b =>
		{
			b.Property<string>("Key").HasColumnType("TEXT");
			b.Property<DateTime>("LastUpdated").HasColumnType("TEXT");
			b.Property<string>("TypeName").IsRequired().HasColumnType("TEXT");
			b.Property<string>("Value").IsRequired().HasColumnType("TEXT");
			b.HasKey("Key");
			b.ToTable("StateEntry");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
		{
			b.Property<Guid>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");
			// CorrelationKey is a plain nullable column. No index or relationship to
			// VehicleEventCorrelation is declared for it here.
			b.Property<Guid?>("CorrelationKey").HasColumnType("TEXT");
			b.Property<string>("Properties").IsRequired().HasColumnType("TEXT");
			b.Property<DateTime>("Timestamp").HasColumnType("TEXT");
			b.Property<int>("Type").HasColumnType("INTEGER");
			b.HasKey("Id");
			b.ToTable("VehicleEvents");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEventCorrelation", b =>
		{
			b.Property<int>("Type").HasColumnType("INTEGER");
			b.Property<Guid>("CorrelationKey").HasColumnType("TEXT");
			// Keying on Type means there is exactly one correlation row per Type value, each
			// holding a single CorrelationKey.
			b.HasKey("Type");
			b.ToTable("VehicleEventCorrelation");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
		{
			b.Property<Guid>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");
			b.Property<float?>("AmbientAirPressure").HasColumnType("REAL");
			b.Property<string>("AssetId").HasColumnType("TEXT");
			b.Property<Guid>("CameraSessionId").HasColumnType("TEXT");
			b.Property<string>("DriverUsername").HasColumnType("TEXT");
			b.Property<bool>("HasLoad").HasColumnType("INTEGER");
			b.Property<int>("HeadingState").HasColumnType("INTEGER");
			b.Property<bool>("Localized").HasColumnType("INTEGER");
			b.Property<float?>("MagneticHeading").HasColumnType("REAL");
			b.Property<float?>("MagneticHeadingAccuracy").HasColumnType("REAL");
			b.Property<int>("MotionState").HasColumnType("INTEGER");
			b.Property<long?>("Odometer").HasColumnType("INTEGER");
			b.Property<float?>("Temperature").HasColumnType("REAL");
			b.Property<DateTime>("Timestamp").HasColumnType("TEXT");
			b.HasKey("Id");
			// The index on Timestamp supports queries that filter or sort telemetry rows by time.
			b.HasIndex("Timestamp");
			b.ToTable("VehicleTelemetry");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
		{
			b.Property<int>("Id").HasColumnType("INTEGER");
			// TimeSpan and decimal values are mapped to TEXT, so they are stored as text rather
			// than as numeric columns.
			b.Property<TimeSpan>("DeleteThreshold").HasColumnType("TEXT");
			b.Property<decimal>("DimensionResolution").HasColumnType("TEXT");
			b.Property<decimal>("HeadingResolution").HasColumnType("TEXT");
			b.Property<Guid>("SiteId").HasColumnType("TEXT");
			b.HasKey("Id");
			b.HasIndex("SiteId");
			b.ToTable("VoxelMap");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
		{
			b.Property<long>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");
			// Descriptor is a primitive collection. EF Core serializes the whole list into the
			// single required TEXT column as JSON, rather than using a separate table.
			b.PrimitiveCollection<string>("Descriptor").IsRequired().HasColumnType("TEXT");
			b.Property<DateTime>("LastObserved").HasColumnType("TEXT");
			b.Property<float>("Score").HasColumnType("REAL");
			// ServerTimestamp is nullable, while LastObserved is required.
			b.Property<DateTime?>("ServerTimestamp").HasColumnType("TEXT");
			b.Property<bool>("Synchronized").HasColumnType("INTEGER");
			b.Property<int>("VoxelMapId").HasColumnType("INTEGER");
			b.Property<float>("X").HasColumnType("REAL");
			b.Property<float>("Y").HasColumnType("REAL");
			b.Property<float>("Yaw").HasColumnType("REAL");
			b.Property<float>("Z").HasColumnType("REAL");
			b.HasKey("Id");
			b.HasIndex("VoxelMapId");
			b.ToTable("VoxelMapFeature");
		});
		// Although it lives in the ValueObjects namespace, VehicleType is mapped as a full entity
		// with its own key and table.
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
		{
			b.Property<Guid>("Id").ValueGeneratedOnAdd().HasColumnType("TEXT");
			b.Property<Guid>("AssetBundleId").HasColumnType("TEXT");
			b.Property<string>("Name").IsRequired().HasColumnType("TEXT");
			b.HasKey("Id");
			b.HasIndex("AssetBundleId");
			b.ToTable("VehicleType");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.AssetBundle", b =>
		{
			// The owned StorageObject shares the AssetBundles table with its owner. Its
			// AssetBundleId key is also the foreign key back to the owner's Id, so each bundle row
			// holds exactly one storage object.
			b.OwnsOne("Fenlevan.Edge.Server.Modules.Models.StorageObject", "Bundle", b1 =>
			{
				b1.Property<Guid>("AssetBundleId").HasColumnType("TEXT");
				b1.Property<string>("ContentType").HasColumnType("TEXT");
				b1.Property<string>("ETag").HasColumnType("TEXT");
				b1.Property<string>("Url").IsRequired().HasColumnType("TEXT");
				b1.HasKey("AssetBundleId");
				b1.ToTable("AssetBundles");
				b1.WithOwner().HasForeignKey("AssetBundleId");
			});
			// A required owned navigation means an AssetBundle cannot be saved without its Bundle,
			// including the required Url.
			b.Navigation("Bundle").IsRequired();
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.CameraSettings", b =>
		{
			// ToJson stores the owned value as a JSON document in one column named Offset on the
			// CameraSettings row. The owner's SerialNumber serves as the owned type's key and is
			// not a separate column.
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "Offset", b1 =>
			{
				b1.Property<int>("CameraSettingsSerialNumber").HasColumnType("INTEGER");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("CameraSettingsSerialNumber");
				b1.ToTable("CameraSettings");
				b1.ToJson("Offset");
				b1.WithOwner().HasForeignKey("CameraSettingsSerialNumber");
			});
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Rotation", b1 =>
			{
				b1.Property<int>("CameraSettingsSerialNumber").HasColumnType("INTEGER");
				b1.Property<float>("W").HasColumnType("REAL");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("CameraSettingsSerialNumber");
				b1.ToTable("CameraSettings");
				b1.ToJson("Rotation");
				b1.WithOwner().HasForeignKey("CameraSettingsSerialNumber");
			});
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Skew", b1 =>
			{
				b1.Property<int>("CameraSettingsSerialNumber").HasColumnType("INTEGER");
				b1.Property<float>("W").HasColumnType("REAL");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("CameraSettingsSerialNumber");
				b1.ToTable("CameraSettings");
				b1.ToJson("Skew");
				b1.WithOwner().HasForeignKey("CameraSettingsSerialNumber");
			});
			// All three JSON parts are required, so a CameraSettings row must carry Offset,
			// Rotation and Skew.
			b.Navigation("Offset").IsRequired();
			b.Navigation("Rotation").IsRequired();
			b.Navigation("Skew").IsRequired();
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.OdometryData", b =>
		{
			// OdometryData holds its last pose as two JSON columns, LastRotation and
			// LastTranslation, both marked required below.
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "LastRotation", b1 =>
			{
				b1.Property<int>("OdometryDataId").HasColumnType("INTEGER");
				b1.Property<float>("W").HasColumnType("REAL");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("OdometryDataId");
				b1.ToTable("OdometryData");
				b1.ToJson("LastRotation");
				b1.WithOwner().HasForeignKey("OdometryDataId");
			});
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "LastTranslation", b1 =>
			{
				b1.Property<int>("OdometryDataId").HasColumnType("INTEGER");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("OdometryDataId");
				b1.ToTable("OdometryData");
				b1.ToJson("LastTranslation");
				b1.WithOwner().HasForeignKey("OdometryDataId");
			});
			b.Navigation("LastRotation").IsRequired();
			b.Navigation("LastTranslation").IsRequired();
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
		{
			// The link from Site to AssetBundle is optional and has no inverse collection on
			// AssetBundle. Unlike the required relationships further down, no delete behavior is
			// named here.
			b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle").WithMany().HasForeignKey("AssetBundleId");
			b.Navigation("AssetBundle");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleEvent", b =>
		{
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Rotation", b1 =>
			{
				b1.Property<Guid>("VehicleEventId").HasColumnType("TEXT");
				b1.Property<float>("W").HasColumnType("REAL");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("VehicleEventId");
				b1.ToTable("VehicleEvents");
				b1.ToJson("Rotation");
				b1.WithOwner().HasForeignKey("VehicleEventId");
			});
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "Translation", b1 =>
			{
				b1.Property<Guid>("VehicleEventId").HasColumnType("TEXT");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("VehicleEventId");
				b1.ToTable("VehicleEvents");
				b1.ToJson("Translation");
				b1.WithOwner().HasForeignKey("VehicleEventId");
			});
			// These two navigations are not marked required, so a VehicleEvent may be saved with
			// null Rotation and Translation columns.
			b.Navigation("Rotation");
			b.Navigation("Translation");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VehicleTelemetry", b =>
		{
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "AngularVelocity", b1 =>
			{
				b1.Property<Guid>("VehicleTelemetryId").HasColumnType("TEXT");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("VehicleTelemetryId");
				b1.ToTable("VehicleTelemetry");
				b1.ToJson("AngularVelocity");
				b1.WithOwner().HasForeignKey("VehicleTelemetryId");
			});
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "LinearAcceleration", b1 =>
			{
				b1.Property<Guid>("VehicleTelemetryId").HasColumnType("TEXT");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("VehicleTelemetryId");
				b1.ToTable("VehicleTelemetry");
				b1.ToJson("LinearAcceleration");
				b1.WithOwner().HasForeignKey("VehicleTelemetryId");
			});
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "MagneticField", b1 =>
			{
				b1.Property<Guid>("VehicleTelemetryId").HasColumnType("TEXT");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("VehicleTelemetryId");
				b1.ToTable("VehicleTelemetry");
				b1.ToJson("MagneticField");
				b1.WithOwner().HasForeignKey("VehicleTelemetryId");
			});
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Quaternion", "Rotation", b1 =>
			{
				b1.Property<Guid>("VehicleTelemetryId").HasColumnType("TEXT");
				b1.Property<float>("W").HasColumnType("REAL");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("VehicleTelemetryId");
				b1.ToTable("VehicleTelemetry");
				b1.ToJson("Rotation");
				b1.WithOwner().HasForeignKey("VehicleTelemetryId");
			});
			b.OwnsOne("Fenlevan.Edge.Server.Modules.ValueObjects.Vector3", "Translation", b1 =>
			{
				b1.Property<Guid>("VehicleTelemetryId").HasColumnType("TEXT");
				b1.Property<float>("X").HasColumnType("REAL");
				b1.Property<float>("Y").HasColumnType("REAL");
				b1.Property<float>("Z").HasColumnType("REAL");
				b1.HasKey("VehicleTelemetryId");
				b1.ToTable("VehicleTelemetry");
				b1.ToJson("Translation");
				b1.WithOwner().HasForeignKey("VehicleTelemetryId");
			});
			// The first three sensor vectors are optional, while Rotation and Translation are
			// required. A telemetry row with no rotation is therefore rejected on save.
			b.Navigation("AngularVelocity");
			b.Navigation("LinearAcceleration");
			b.Navigation("MagneticField");
			b.Navigation("Rotation").IsRequired();
			b.Navigation("Translation").IsRequired();
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
		{
			// Each VoxelMap must belong to a Site, and deleting the Site deletes its maps.
			// Combined with the cascade from VoxelMap to VoxelMapFeature below, removing one Site
			// with 2 maps of 100 features each removes 202 dependent rows.
			b.HasOne("Fenlevan.Edge.Server.Modules.Models.Site", "Site").WithMany("VoxelMaps").HasForeignKey("SiteId").OnDelete(DeleteBehavior.Cascade).IsRequired();
			b.Navigation("Site");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMapFeature", b =>
		{
			b.HasOne("Fenlevan.Edge.Server.Modules.Models.VoxelMap", "VoxelMap").WithMany("Features").HasForeignKey("VoxelMapId").OnDelete(DeleteBehavior.Cascade).IsRequired();
			b.Navigation("VoxelMap");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.ValueObjects.VehicleType", b =>
		{
			// VehicleType requires an AssetBundle and is deleted along with it. Sites that point
			// at the same bundle are not covered by this cascade.
			b.HasOne("Fenlevan.Edge.Server.Modules.Models.AssetBundle", "AssetBundle").WithMany().HasForeignKey("AssetBundleId").OnDelete(DeleteBehavior.Cascade).IsRequired();
			b.Navigation("AssetBundle");
		});
		// The inverse collections Site.VoxelMaps and VoxelMap.Features are registered last, after
		// the relationships that they complete.
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.Site", b =>
		{
			b.Navigation("VoxelMaps");
		});
		modelBuilder.Entity("Fenlevan.Edge.Server.Modules.Models.VoxelMap", b =>
		{
			b.Navigation("Features");
		});
	}
}
}

/*
 * Brings the schema forward by adding asset bundles, sites, voxel maps and their features, and by
 * tying each vehicle type to a required asset bundle; Down takes all of it back out. Up creates
 * tables parent first (AssetBundles, Sites, VoxelMap, VoxelMapFeature) so every foreign key names
 * a table that already exists. It then adds the indexes and, last of all, the VehicleType foreign
 * key. Down works in reverse order, but the VehicleType rows cleared at the start of Up are not
 * brought back.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class AddedSiteAndVoxel : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing VehicleType rows would get the all-zero Guid here, which the foreign key
            // added at the end of Up rejects, as AssetBundles starts out empty. They are the hub's
            // vehicle types, so they go, and the next vehicleTypes query fetches them again with
            // their bundles.
            migrationBuilder.Sql("DELETE FROM VehicleType");

            // SQLite only adds a NOT NULL column when it has a default. The default is never
            // stored in any row, because the table was emptied just above.
            migrationBuilder.AddColumn<Guid>(
                name: "AssetBundleId",
                table: "VehicleType",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // The owned StorageObject is stored in this table as the flattened Bundle_Url and
            // Bundle_ETag columns. Only the ETag may be null.
            migrationBuilder.CreateTable(
                name: "AssetBundles",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Bundle_Url = table.Column<string>(type: "TEXT", nullable: false),
                    Bundle_ETag = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AssetBundles", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "Sites",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    AssetBundleId = table.Column<Guid>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Sites", x => x.Id);
                    // No delete action is given, so deleting an asset bundle does not cascade to
                    // the sites that point at it. The nullable AssetBundleId lets a site exist
                    // without a bundle.
                    table.ForeignKey(
                        name: "FK_Sites_AssetBundles_AssetBundleId",
                        column: x => x.AssetBundleId,
                        principalTable: "AssetBundles",
                        principalColumn: "Id");
                });

            // The Sqlite:Autoincrement annotation makes SQLite hand out ids that are never reused,
            // even after the highest row is deleted.
            migrationBuilder.CreateTable(
                name: "VoxelMap",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SiteId = table.Column<Guid>(type: "TEXT", nullable: false),
                    DimensionResolution = table.Column<decimal>(type: "TEXT", nullable: false),
                    HeadingResolution = table.Column<decimal>(type: "TEXT", nullable: false),
                    DeleteThreshold = table.Column<TimeSpan>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VoxelMap", x => x.Id);
                    // The cascades chain together: deleting a site removes its voxel maps, and
                    // each of those removes its features through the key below.
                    table.ForeignKey(
                        name: "FK_VoxelMap_Sites_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Sites",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The decimal columns are stored as TEXT, so any ordering or comparison done in SQL
            // works on text rather than numbers. Descriptor holds the primitive collection
            // serialised into a single string.
            migrationBuilder.CreateTable(
                name: "VoxelMapFeature",
                columns: table => new
                {
                    Id = table.Column<long>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    VoxelMapId = table.Column<int>(type: "INTEGER", nullable: false),
                    X = table.Column<decimal>(type: "TEXT", nullable: false),
                    Y = table.Column<decimal>(type: "TEXT", nullable: false),
                    Z = table.Column<decimal>(type: "TEXT", nullable: false),
                    Heading = table.Column<decimal>(type: "TEXT", nullable: false),
                    Score = table.Column<decimal>(type: "TEXT", nullable: false),
                    Descriptor = table.Column<string>(type: "TEXT", nullable: false),
                    LastObserved = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ServerTimestamp = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VoxelMapFeature", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VoxelMapFeature_VoxelMap_VoxelMapId",
                        column: x => x.VoxelMapId,
                        principalTable: "VoxelMap",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign key column gets its own index, so joins and cascade deletes can find
            // child rows without scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_VehicleType_AssetBundleId",
                table: "VehicleType",
                column: "AssetBundleId");

            migrationBuilder.CreateIndex(
                name: "IX_Sites_AssetBundleId",
                table: "Sites",
                column: "AssetBundleId");

            migrationBuilder.CreateIndex(
                name: "IX_VoxelMap_SiteId",
                table: "VoxelMap",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_VoxelMapFeature_VoxelMapId",
                table: "VoxelMapFeature",
                column: "VoxelMapId");

            // This runs after AssetBundles exists and VehicleType is empty, so no row can break
            // the key. Deleting a bundle cascades to the vehicle types that use it.
            migrationBuilder.AddForeignKey(
                name: "FK_VehicleType_AssetBundles_AssetBundleId",
                table: "VehicleType",
                column: "AssetBundleId",
                principalTable: "AssetBundles",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key that points from VehicleType into AssetBundles is removed first, so the
            // bundle table can then be dropped without a reference still bound to it.
            migrationBuilder.DropForeignKey(
                name: "FK_VehicleType_AssetBundles_AssetBundleId",
                table: "VehicleType");

            // Tables are dropped children first, matching each foreign key: features, then maps,
            // then sites, then bundles.
            migrationBuilder.DropTable(
                name: "VoxelMapFeature");

            migrationBuilder.DropTable(
                name: "VoxelMap");

            migrationBuilder.DropTable(
                name: "Sites");

            migrationBuilder.DropTable(
                name: "AssetBundles");

            // The index is dropped before the column, because SQLite will not drop a column that
            // an index still uses.
            migrationBuilder.DropIndex(
                name: "IX_VehicleType_AssetBundleId",
                table: "VehicleType");

            migrationBuilder.DropColumn(
                name: "AssetBundleId",
                table: "VehicleType");
        }
    }
}

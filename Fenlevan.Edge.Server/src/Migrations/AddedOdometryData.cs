/*
 * Up swaps the LatestPosition table for an OdometryData table seeded with one starting row, and
 * adds a non-nullable odometry counter to every VehicleTelemetry row. Down undoes these steps in
 * reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;


#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class AddedOdometryData : Migration
    {

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            
            migrationBuilder.DropTable(
                name: "LatestPosition");
            

            // Existing telemetry rows receive 0, because a non-nullable column added to a
            // populated table needs a default.
            migrationBuilder.AddColumn<long>(
                name: "OdometryReading",
                table: "VehicleTelemetry",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0L);

            // LastRotation and LastTranslation are TEXT columns holding JSON, matching the owned
            // types that the model maps with ToJson.
            migrationBuilder.CreateTable(
                name: "OdometryData",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    LastUpdated = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CumulativeDistance = table.Column<long>(type: "INTEGER", nullable: false),
                    LastRotation = table.Column<string>(type: "TEXT", nullable: false), 
                    LastTranslation = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OdometryData", x => x.Id);
                });

            
            // Id is not generated by the database, so the row's key 1 is set explicitly. The seed
            // is an identity rotation (W=1, X=Y=Z=0) and a zero translation. SQLite's json()
            // checks each literal and stores it minified.
            migrationBuilder.Sql(@"
                INSERT INTO OdometryData (
                    Id,
                    LastUpdated,
                    CumulativeDistance,
                    LastRotation,
                    LastTranslation
                ) VALUES (
                    1,
                    CURRENT_TIMESTAMP,
                    0,
                    json('{""X"":0,""Y"":0,""Z"":0,""W"":1}'),
                    json('{""X"":0,""Y"":0,""Z"":0}')
                );
            ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

            migrationBuilder.DropTable(
                name: "OdometryData");

            // SQLite cannot drop a column in place on every version, so EF Core may rebuild the
            // table here.
            migrationBuilder.DropColumn(
                name: "OdometryReading",
                table: "VehicleTelemetry");


            // Only the schema is recreated; the table comes back with no rows.
            migrationBuilder.CreateTable(
                name: "LatestPosition",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    EstimatedRotationJson = table.Column<string>(type: "TEXT", nullable: false),
                    EstimatedTranslationJson = table.Column<string>(type: "TEXT", nullable: false),
                    Time = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LatestPosition", x => x.Id);
                });

            
        }
        
    }
    
}

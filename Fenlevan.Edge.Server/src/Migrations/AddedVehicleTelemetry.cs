/*
 * Creates the VehicleTelemetry table with a primary key on Id and a non-unique index on Timestamp,
 * and Down removes it again. The model snapshot alongside it describes the same shape, with each
 * owned vector or quaternion serialized into one text column as JSON.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class AddedVehicleTelemetry : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // AngularVelocity, LinearAcceleration and MagneticField may be null, while Rotation
            // and Translation are required owned values, so an insert without them fails.
            migrationBuilder.CreateTable(
                name: "VehicleTelemetry",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    AssetId = table.Column<string>(type: "TEXT", nullable: true),
                    DriverUsername = table.Column<string>(type: "TEXT", nullable: true),
                    Localized = table.Column<bool>(type: "INTEGER", nullable: false),
                    HasLoad = table.Column<bool>(type: "INTEGER", nullable: false),
                    Timestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    MotionState = table.Column<int>(type: "INTEGER", nullable: false),
                    HeadingState = table.Column<int>(type: "INTEGER", nullable: false),
                    MagneticHeading = table.Column<float>(type: "REAL", nullable: true),
                    MagneticHeadingAccuracy = table.Column<float>(type: "REAL", nullable: true),
                    Temperature = table.Column<float>(type: "REAL", nullable: true),
                    AmbientAirPressure = table.Column<float>(type: "REAL", nullable: true),
                    AngularVelocity = table.Column<string>(type: "TEXT", nullable: true),
                    LinearAcceleration = table.Column<string>(type: "TEXT", nullable: true),
                    MagneticField = table.Column<string>(type: "TEXT", nullable: true),
                    Rotation = table.Column<string>(type: "TEXT", nullable: false),
                    Translation = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id has no database default; the model marks it value-generated on add, so EF
                    // Core creates the Guid on the client when a row is added.
                    table.PrimaryKey("PK_VehicleTelemetry", x => x.Id);
                });

            // The index is non-unique, so rows with equal timestamps are allowed, and queries that
            // filter or order by time can use it.
            migrationBuilder.CreateIndex(
                name: "IX_VehicleTelemetry_Timestamp",
                table: "VehicleTelemetry",
                column: "Timestamp");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also drops its index and deletes all stored telemetry rows.
            migrationBuilder.DropTable(
                name: "VehicleTelemetry");
        }
    }
}

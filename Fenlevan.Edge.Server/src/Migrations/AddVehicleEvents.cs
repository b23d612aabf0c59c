/*
 * Moves the schema forward and back for vehicle events. Up renames the telemetry odometer column
 * and makes it nullable, then adds a correlation table and a single events table. Down undoes
 * these steps in reverse order, so each step finds the column name the step before it left.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class AddVehicleEvents : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This must run before the AlterColumn below, which already refers to the column by
            // its new name.
            migrationBuilder.RenameColumn(
                name: "OdometryReading",
                table: "VehicleTelemetry",
                newName: "Odometer");

            // Making the column nullable lets telemetry rows omit the odometer, and the old
            // default of 0 is dropped.
            migrationBuilder.AlterColumn<long>(
                name: "Odometer",
                table: "VehicleTelemetry",
                nullable: true,
                oldDefaultValue: 0L);

            migrationBuilder.CreateTable(
                name: "VehicleEventCorrelation",
                columns: table => new
                {
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    CorrelationKey = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Keying on Type allows only one correlation key per event type, so a second
                    // row with the same type is rejected.
                    table.PrimaryKey("PK_VehicleEventCorrelation", x => x.Type);
                });

            // One table holds every event subtype, and the integer Type column tells them apart.
            // Columns that only some subtypes use, such as Username and IsResumeSession, are
            // nullable because rows of other types leave them empty. Rotation and Translation
            // store their owned values as JSON text.
            migrationBuilder.CreateTable(
                name: "VehicleEvents",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CorrelationKey = table.Column<Guid>(type: "TEXT", nullable: true),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    Timestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Username = table.Column<string>(type: "TEXT", nullable: true),
                    InitiatedByUser = table.Column<bool>(type: "INTEGER", nullable: true),
                    IsResumeSession = table.Column<bool>(type: "INTEGER", nullable: true),
                    Rotation = table.Column<string>(type: "TEXT", nullable: true),
                    Translation = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VehicleEvents", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "VehicleEventCorrelation");

            migrationBuilder.DropTable(
                name: "VehicleEvents");

            // This puts back the non-null column with 0 as its default. It must come before the
            // rename below because it still uses the name that Up introduced.
            migrationBuilder.AlterColumn<long>(
                name: "Odometer",
                table: "VehicleTelemetry",
                nullable: false,
                defaultValue: 0L,
                oldNullable: true);

            migrationBuilder.RenameColumn(
                name: "Odometer",
                table: "VehicleTelemetry",
                newName: "OdometryReading");
        }
    }
}

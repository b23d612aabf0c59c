/*
 * Replaces two columns on VehicleTelemetry with a new LocalizationSession table. Up drops the
 * columns first and then creates the table. Down undoes these steps in reverse order. Values
 * removed from the dropped columns are not restored.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class addedLocalizationSession : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column deletes its stored value in every existing row.
            migrationBuilder.DropColumn(
                name: "UnlocalizedRotation",
                table: "VehicleTelemetry");

            migrationBuilder.DropColumn(
                name: "UnlocalizedTranslation",
                table: "VehicleTelemetry");

            // Guid and DateTime values are stored in TEXT columns. EndTime is the only nullable
            // column.
            migrationBuilder.CreateTable(
                name: "LocalizationSession",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CameraSessionId = table.Column<Guid>(type: "TEXT", nullable: false),
                    StartTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    EndTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    PositionDifference = table.Column<string>(type: "TEXT", nullable: false),
                    RotationDifference = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key covers Id alone; this migration adds no foreign key or index on
                    // CameraSessionId.
                    table.PrimaryKey("PK_LocalizationSession", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "LocalizationSession");

            // The column is non-nullable, so existing rows need a default; each one gets "{}".
            migrationBuilder.AddColumn<string>(
                name: "UnlocalizedRotation",
                table: "VehicleTelemetry",
                type: "TEXT",
                nullable: false,
                defaultValue: "{}");

            migrationBuilder.AddColumn<string>(
                name: "UnlocalizedTranslation",
                table: "VehicleTelemetry",
                type: "TEXT",
                nullable: false,
                defaultValue: "{}");
        }
    }
}

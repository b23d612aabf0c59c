/*
 * Schema migration that adds two required columns to the VehicleEvents table, and that drops both
 * again on rollback.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class VehicleEventPositions : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Since the column is non-nullable, existing rows are filled with the given default;
            // the Guid is stored as TEXT.
            migrationBuilder.AddColumn<Guid>(
                name: "CameraSessionId",
                table: "VehicleEvents",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // The flag is stored as INTEGER, and existing rows start as false.
            migrationBuilder.AddColumn<bool>(
                name: "Localized",
                table: "VehicleEvents",
                type: "INTEGER",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any values stored in this column.
            migrationBuilder.DropColumn(
                name: "CameraSessionId",
                table: "VehicleEvents");

            migrationBuilder.DropColumn(
                name: "Localized",
                table: "VehicleEvents");
        }
    }
}

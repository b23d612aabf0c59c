/*
 * An Entity Framework Core migration that adds a required CameraSessionId column, stored as TEXT,
 * to VehicleTelemetry, and drops it on rollback.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Sqlite;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class AddedSessionIdVehiclTelemetry : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows receive the default value given here.
            migrationBuilder.AddColumn<Guid>(
                name: "CameraSessionId",
                table: "VehicleTelemetry",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every session id stored in this column.
            migrationBuilder.DropColumn(
                name: "CameraSessionId",
                table: "VehicleTelemetry");
        }
    }
}

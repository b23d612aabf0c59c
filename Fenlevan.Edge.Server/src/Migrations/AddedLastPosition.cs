/*
 * Adds the LatestPosition table and drops it again on rollback. Its Translation and Rotation
 * values live as JSON text in single columns, matching the owned Vector3 and Quaternion types that
 * the target model maps with ToJson.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class AddedLastPosition : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both JSON columns are non-nullable because the model marks the Rotation and
            // Translation navigations as required.
            migrationBuilder.CreateTable(
                name: "LatestPosition",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    Timestamp = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Translation = table.Column<string>(type: "TEXT", nullable: false),
                    Rotation = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LatestPosition", x => x.Id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored position.
            migrationBuilder.DropTable(
                name: "LatestPosition");
        }
    }
}

/*
 * An EF Core migration that deletes the OdometryData table when applied and recreates its column
 * layout when rolled back, so the two directions mirror each other.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class RemovedOdometryData : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored row, and rolling back restores only the
            // empty structure, not the data.
            migrationBuilder.DropTable(
                name: "OdometryData");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The columns are rebuilt with INTEGER and TEXT store types, so the DateTime column is
            // kept as text.
            migrationBuilder.CreateTable(
                name: "OdometryData",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false),
                    X = table.Column<long>(type: "INTEGER", nullable: false),
                    _processingSiteDateTime = table.Column<System.DateTime>(type: "TEXT", nullable: false),
                    _satelliteHw = table.Column<string>(type: "TEXT", nullable: false),
                    ZoneId = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the single key column, under the constraint name PK_OdometryData.
                    table.PrimaryKey("PK_OdometryData", x => x.Id);
                });
        }
    }
}

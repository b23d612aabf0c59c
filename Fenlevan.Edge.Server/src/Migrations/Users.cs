/*
 * Adds a table of users to the schema: Up creates it with four required text columns keyed by
 * UserName, and Down drops it, matching the target model in the other half of this partial class.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class Users : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // None of the four columns accepts null, so an insert missing a first name, last name
            // or PinHash fails.
            migrationBuilder.CreateTable(
                name: "User",
                columns: table => new
                {
                    UserName = table.Column<string>(type: "TEXT", nullable: false),
                    FirstName = table.Column<string>(type: "TEXT", nullable: false),
                    LastName = table.Column<string>(type: "TEXT", nullable: false),
                    PinHash = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // UserName is the primary key, so a second user with the same name is
                    // rejected.
                    table.PrimaryKey("PK_User", x => x.UserName);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes every stored user row along with the table.
            migrationBuilder.DropTable(
                name: "User");
        }
    }
}

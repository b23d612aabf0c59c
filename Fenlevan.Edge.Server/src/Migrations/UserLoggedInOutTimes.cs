/*
 * Adds two nullable date-time columns, LoggedIn and LoggedOut, to the User table, each stored as
 * TEXT; Down drops them again to restore the prior schema.
 */
#nullable disable

namespace Fenlevan.Edge.Server.Migrations
{
    /// <inheritdoc />
    public partial class UserLoggedInOutTimes : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already in User need no default and read as null until a value is
            // written.
            migrationBuilder.AddColumn<System.DateTime>(
                name: "LoggedIn",
                table: "User",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<System.DateTime>(
                name: "LoggedOut",
                table: "User",
                type: "TEXT",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping discards any recorded times; rolling back and reapplying leaves both
            // columns null.
            migrationBuilder.DropColumn(
                name: "LoggedIn",
                table: "User");

            migrationBuilder.DropColumn(
                name: "LoggedOut",
                table: "User");
        }
    }
}

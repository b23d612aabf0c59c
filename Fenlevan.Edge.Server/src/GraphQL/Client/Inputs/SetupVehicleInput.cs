/*
 * Defines the vehicle setup input and its FluentValidation rules.
 */
using FluentValidation;

namespace Fenlevan.Edge.Server.GraphQL.Client.Inputs;

public class SetupVehicleInput
{
    public required string Name { get; set; }
    public required Guid VehicleTypeId { get; set; }
    public required Guid SiteId { get; set; }
    public decimal Length { get; set; }
    public decimal Width { get; set; }
    public decimal Height { get; set; }

    public List<CameraSetupInput> CameraSetups { get; set; } = new();
}

internal class SetupVehicleInputValidator : AbstractValidator<SetupVehicleInput>
{
    public SetupVehicleInputValidator()
    {
        RuleFor(x => x.Name).NotEmpty();
        RuleFor(x => x.VehicleTypeId).NotEmpty();
        // Dimensions are bounded to (0, 10] for length and (0, 5] for width and height, and these
        // bounds in turn cap the camera offsets below.
        RuleFor(x => x.Length).GreaterThan(0).LessThanOrEqualTo(10);
        RuleFor(x => x.Width).GreaterThan(0).LessThanOrEqualTo(5);
        RuleFor(x => x.Height).GreaterThan(0).LessThanOrEqualTo(5);
        // An empty list fails NotEmpty; the Must check then requires exactly one camera with
        // positioning enabled.
        RuleFor(x => x.CameraSetups)
            .NotEmpty()
            .Must(HasExactlyOnePositioningEnabledCamera)
            .WithMessage("{PropertyName} must have exactly one positioning enabled camera");

        RuleForEach(x => x.CameraSetups)
            .SetValidator(model => new CameraSetupInputValidator(model));
    }

    private bool HasExactlyOnePositioningEnabledCamera(List<CameraSetupInput> cameras)
    {
        // Returns true for an empty list so that only NotEmpty reports it, not this rule as well.
        if (cameras == null || cameras.Count == 0)
            return true; // Default is true

        int enabledCount = cameras.Count(c => c.PositioningEnabled);
        return enabledCount == 1; // Exactly one must be enabled
    }

    private class CameraSetupInputValidator : InlineValidator<CameraSetupInput>
    {
        public CameraSetupInputValidator()
        {
        }

        /// <summary>
        /// Takes the parent input so offsets can be checked against the vehicle's own size: X
        /// against length, Y against height, Z against width; e.g. with length 4.5, X must lie in
        /// [0, 4.5].
        /// </summary>
        public CameraSetupInputValidator(SetupVehicleInput model)
        {
            RuleFor(x => x.Offset).NotNull();
            // Guards the component rules so a null offset only yields the NotNull error above.
            When(x => x.Offset is not null, () =>
            {
                RuleFor(x => x.Offset.X)
                    .NotNull()
                    .GreaterThanOrEqualTo(0f)
                    .LessThanOrEqualTo((float)model.Length);

                RuleFor(x => x.Offset.Y)
                    .NotNull()
                    .GreaterThanOrEqualTo(0f)
                    .LessThanOrEqualTo((float)model.Height);

                RuleFor(x => x.Offset.Z)
                    .NotNull()
                    .GreaterThanOrEqualTo(0f)
                    .LessThanOrEqualTo((float)model.Width);
            });
        }
    }
}

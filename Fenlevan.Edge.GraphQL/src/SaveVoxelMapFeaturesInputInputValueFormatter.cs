using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using StrawberryShake;
using StrawberryShake.Transport.Http;
using StrawberryShake.Serialization;

#nullable enable

namespace Fenlevan.Edge.GraphQL
{
    [System.CodeDom.Compiler.GeneratedCode("StrawberryShake", "15.1.4.0")]
    public class SaveVoxelMapFeaturesInputInputValueFormatter
        : StrawberryShake.Serialization.IInputObjectFormatter
        , StrawberryShake.Serialization.IInputValueFormatter
        , StrawberryShake.Serialization.ISerializer
    {
        private StrawberryShake.Serialization.IInputValueFormatter _uUIDFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _intFormatter;
        private StrawberryShake.Serialization.IInputValueFormatter _featureInputFormatter;

        public string TypeName { get => "SaveVoxelMapFeaturesInput"; }

        public void Initialize(StrawberryShake.Serialization.ISerializerResolver serializerResolver)
        {
            _uUIDFormatter = serializerResolver.GetInputValueFormatter("UUID");
            _intFormatter = serializerResolver.GetInputValueFormatter("Int");
            _featureInputFormatter = serializerResolver.GetInputValueFormatter("FeatureInput");
        }

        public object? Format(object? runtimeValue)
        {
            if (runtimeValue is null)
            {
                return null;
            }
            if (runtimeValue is not SaveVoxelMapFeaturesInput input ||
                runtimeValue is not global::Fenlevan.Edge.GraphQL.State.ISaveVoxelMapFeaturesInputInfo stateInfo)
            {
                throw new ArgumentException("runtimeValue");
            }

            var input_result = new List<KeyValuePair<string, object?>>();

            if (stateInfo.IsSiteIdSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "siteId", FormatSiteId(input.SiteId)
                ));
            }

            if (stateInfo.IsVoxelMapIdSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "voxelMapId", FormatVoxelMapId(input.VoxelMapId)
                ));
            }

            if (stateInfo.IsFeaturesSet)
            {
                input_result.Add(new KeyValuePair<string, object?>
                (
                    "features", FormatFeatures(input.Features)
                ));
            }

            return input_result;
        }

        private object FormatSiteId(global::System.Guid input)
        {
            return _uUIDFormatter.Format
            (
                input
            );
        }

        private object FormatVoxelMapId(global::System.Int32 input)
        {
            return _intFormatter.Format
            (
                input
            );
        }

        private object FormatFeatures(global::System.Collections.Generic.IReadOnlyList<global::Fenlevan.Edge.GraphQL.FeatureInput> input)
        {
            if (input is null)
            {
                throw new global::System.ArgumentNullException(nameof(input));
            }

            var input_temp = new global::System.Collections.Generic.List<object?>();

            foreach (var input_elm in input)
            {
                if (input_elm is null)
                {
                    throw new global::System.ArgumentNullException(nameof(input_elm));
                }
                input_temp.Add
                (
                    _featureInputFormatter.Format
                    (
                        input_elm
                    )
                );
            }
            return input_temp;
        }
    }
}

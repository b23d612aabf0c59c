/*
 * Lists model kinds numbered from zero in declaration order, so inserting or reordering members
 * shifts the values of all later ones, and LAST follows the final model. CA1401 is silenced.
 */
#pragma warning disable CA1401 // P/Invokes should not be visible

namespace sl;

public enum AI_MODELS
{
    MULTI_CLASS_DETECTION = 0,

    MULTI_CLASS_MEDIUM_DETECTION,

    MULTI_CLASS_ACCURATE_DETECTION,

    HUMAN_BODY_FAST_DETECTION,

    HUMAN_BODY_MEDIUM_DETECTION,

    HUMAN_BODY_ACCURATE_DETECTION,

    HUMAN_BODY_38_FAST_DETECTION,

    HUMAN_BODY_38_MEDIUM_DETECTION,

    HUMAN_BODY_38_ACCURATE_DETECTION,

    PERSON_HEAD_DETECTION,

    PERSON_HEAD_ACCURATE_DETECTION,

    REID_ASSOCIATION,

    NEURAL_LIGHT_DEPTH,

    NEURAL_DEPTH,

    NEURAL_PLUS_DEPTH,

    LAST,
}

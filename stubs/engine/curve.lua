-- Stand-in for the native engine's Lua side, curve editor part: the interpolation of a curve
-- segment by the tangent-driven types BEZIER and HERMITE, and FLAT (anim.lua gives LINEAR and
-- STEP; every other eased type, BSPLINE and SMOOTH included, is still interpolated linearly).
--
-- Tangents, as the curve editor writes them (CurvePoint.updateInTagent/updateOutTagent): a
-- point's in value is the slope arriving at it and its out value the slope leaving it, both
-- measured over one whole segment (the change of value per segment, so a tangent scales with the
-- distance to the neighbouring key, as CsCurve.moveKeyFrameByKeyIndex keeps it). A segment from
-- point a to point b is interpolated by a's type:
--   HERMITE  the cubic Hermite curve through a and b with slopes a.out and b.in;
--   BEZIER   the cubic Bezier curve whose inner control values lie a third of a segment along
--            those tangents (a + a.out/3, b - b.in/3), which is the same curve;
--   FLAT     holds a's value, like STEP.

local core = require "core"
require "anim"

local Curve = core.classes.AnimationCurve
local T = cc.InterpolationType

Curve.interpolators[T.HERMITE] = function(a, b, s, i)
    local s2, s3 = s * s, s * s * s
    return (2 * s3 - 3 * s2 + 1) * a.Values[i] + (s3 - 2 * s2 + s) * (a.OutValues[i] or 0)
        + (-2 * s3 + 3 * s2) * b.Values[i] + (s3 - s2) * (b.InValues[i] or 0)
end

Curve.interpolators[T.BEZIER] = function(a, b, s, i)
    local p0, p3 = a.Values[i], b.Values[i]
    local p1, p2 = p0 + (a.OutValues[i] or 0) / 3, p3 - (b.InValues[i] or 0) / 3
    local r = 1 - s
    return r * r * r * p0 + 3 * r * r * s * p1 + 3 * r * s * s * p2 + s * s * s * p3
end

Curve.interpolators[T.FLAT] = Curve.interpolators[T.STEP]

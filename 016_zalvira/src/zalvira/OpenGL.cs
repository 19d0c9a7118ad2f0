/*
 * Exposes a fixed-function OpenGL and GLU interface to C#: a long table of enumerant values stored
 * as public static fields, and a small set of instance methods that each call one Module1 function
 * named after the matching gl entry point. Callers take a value from the table and pass it to a
 * method such as Enable, Begin, BindTexture, TexParameter or GetTexImage, so each number must
 * equal what the native GL expects for that parameter. The wrapper methods pass their arguments
 * through as given, except DepthMask, which turns its bool into the byte 1 or 0. The class keeps
 * no fields of its own, so all state they change (current matrix, bound texture, current color,
 * begin/end nesting, error flags) lives on the GL side. Dispose follows the standard two-method
 * pattern and reaches ReleaseResources only when called with disposing set to true.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace zalvira
{
	/// <summary>
	/// The enumerants are static, so they are read without an instance, as in OpenGL.GL_TEXTURE_2D,
	/// while the GL calls need an instance. The enumerants are static fields rather than const, so
	/// they cannot appear in switch case labels or attribute arguments. The fields are sorted by
	/// name rather than by value: members of one numeric run, such as the primitive modes 0 to 13,
	/// sit far apart in the list.
	/// </summary>
	public class OpenGL : IDisposable
	{
		/// <summary>
		/// GL_2_BYTES, GL_3_BYTES and GL_4_BYTES continue the data-type run that starts at GL_BYTE
		/// = 5120: 5120 to 5125 are the signed and unsigned byte, short and int types, 5126 is
		/// GL_FLOAT, 5127 to 5129 are these multi-byte types, and 5130 is GL_DOUBLE. Values from
		/// this run go in the type argument of GetTexImage.
		/// </summary>
		public static uint GL_2_BYTES = 5127u;

		/// <summary>
		/// 1536 to 1540 form one run of feedback-buffer vertex formats, used when the render mode
		/// is GL_FEEDBACK (7169). Because the fields are sorted by name, the order of these
		/// declarations is not the order of their values.
		/// </summary>
		public static uint GL_2D = 1536u;

		public static uint GL_3_BYTES = 5128u;

		public static uint GL_3D = 1537u;

		public static uint GL_3D_COLOR_TEXTURE = 1539u;

		public static uint GL_4_BYTES = 5129u;

		public static uint GL_4D_COLOR = 1538u;

		public static uint GL_4D_COLOR_TEXTURE = 1540u;

		/// <summary>
		/// GL_ACCUM (256) to GL_ADD (260) are the five accumulation-buffer operations, in the order
		/// ACCUM, LOAD, RETURN, MULT, ADD. GL_ACCUM has the same number as GL_DEPTH_BUFFER_BIT, so
		/// the number alone does not say which is meant; the parameter that receives it decides.
		/// </summary>
		public static uint GL_ACCUM = 256u;

		public static uint GL_ACCUM_ALPHA_BITS = 3419u;

		public static uint GL_ACCUM_BLUE_BITS = 3418u;

		/// <summary>
		/// Bit 9 of the attribute mask. Its value 512 equals GL_NEVER; as a mask bit it goes to
		/// clear or push-attribute calls, as a comparison it goes to depth, alpha or stencil
		/// functions.
		/// </summary>
		public static uint GL_ACCUM_BUFFER_BIT = 512u;

		public static uint GL_ACCUM_CLEAR_VALUE = 2944u;

		public static uint GL_ACCUM_GREEN_BITS = 3417u;

		public static uint GL_ACCUM_RED_BITS = 3416u;

		/// <summary>
		/// Program query names. GL_ACTIVE_ATTRIBUTES (35721) and this field (35722) have the same
		/// numbers as GL_OBJECT_ACTIVE_ATTRIBUTES_ARB and GL_OBJECT_ACTIVE_ATTRIBUTE_MAX_LENGTH_ARB
		/// further down, so either spelling reaches the same query.
		/// </summary>
		public static uint GL_ACTIVE_ATTRIBUTE_MAX_LENGTH = 35722u;

		public static uint GL_ACTIVE_ATTRIBUTES = 35721u;

		public static uint GL_ACTIVE_STENCIL_FACE_EXT = 35089u;

		/// <summary>
		/// 34016 is the value right after GL_TEXTURE31 (34015). The texture-unit names therefore
		/// fill exactly 32 values, 33984 to 34015, and unit arithmetic past 31 lands on this query
		/// name instead of a unit.
		/// </summary>
		public static uint GL_ACTIVE_TEXTURE = 34016u;

		public static uint GL_ACTIVE_TEXTURE_ARB = 34016u;

		public static uint GL_ACTIVE_UNIFORM_MAX_LENGTH = 35719u;

		public static uint GL_ACTIVE_UNIFORMS = 35718u;

		public static uint GL_ADD = 260u;

		public static uint GL_ADD_SIGNED_ARB = 34164u;

		public static uint GL_ALIASED_LINE_WIDTH_RANGE = 33902u;

		/// <summary>
		/// 1048575 is 2^20 - 1, the OR of the 20 single-bit masks from GL_CURRENT_BIT (1) up to
		/// GL_SCISSOR_BIT (524288). For example GL_DEPTH_BUFFER_BIT | GL_COLOR_BUFFER_BIT = 256 |
		/// 16384 = 16640, a subset of this mask.
		/// </summary>
		public static uint GL_ALL_ATTRIB_BITS = 1048575u;

		/// <summary>
		/// Pixel formats 6400 to 6410 form one run: COLOR_INDEX, STENCIL_INDEX, DEPTH_COMPONENT,
		/// RED, GREEN, BLUE, ALPHA, RGB, RGBA, LUMINANCE, LUMINANCE_ALPHA. A value from this run
		/// goes in the format argument of GetTexImage and sets how many components each returned
		/// pixel has; GL_ALPHA gives one per pixel.
		/// </summary>
		public static uint GL_ALPHA = 6406u;

		public static uint GL_ALPHA_BIAS = 3357u;

		public static uint GL_ALPHA_BITS = 3413u;

		public static uint GL_ALPHA_SCALE = 3356u;

		/// <summary>
		/// A capability for Enable and Disable; with it enabled, fragments whose alpha fails the
		/// function in GL_ALPHA_TEST_FUNC against GL_ALPHA_TEST_REF are discarded before depth
		/// writes.
		/// </summary>
		public static uint GL_ALPHA_TEST = 3008u;

		public static uint GL_ALPHA_TEST_FUNC = 3009u;

		public static uint GL_ALPHA_TEST_REF = 3010u;

		public static uint GL_ALPHA12 = 32829u;

		public static uint GL_ALPHA16 = 32830u;

		public static uint GL_ALPHA16F_ARB = 34844u;

		public static uint GL_ALPHA32F_ARB = 34838u;

		public static uint GL_ALPHA4 = 32827u;

		public static uint GL_ALPHA8 = 32828u;

		/// <summary>
		/// The comparison functions run from GL_NEVER (512) to GL_ALWAYS (519) in the order NEVER,
		/// LESS, EQUAL, LEQUAL, GREATER, NOTEQUAL, GEQUAL, ALWAYS. The same eight values serve
		/// depth, alpha, stencil and texture-compare functions.
		/// </summary>
		public static uint GL_ALWAYS = 519u;

		/// <summary>
		/// Light and material parameter names form the run 4608 to 4617: AMBIENT, DIFFUSE,
		/// SPECULAR, POSITION, SPOT_DIRECTION, SPOT_EXPONENT, SPOT_CUTOFF, then the constant,
		/// linear and quadratic attenuation factors.
		/// </summary>
		public static uint GL_AMBIENT = 4608u;

		public static uint GL_AMBIENT_AND_DIFFUSE = 5634u;

		/// <summary>
		/// Logic operations run from GL_CLEAR (5376) to GL_SET (5391), sixteen values, one for each
		/// possible two-input truth table. They only take effect while GL_COLOR_LOGIC_OP (3058) is
		/// enabled.
		/// </summary>
		public static uint GL_AND = 5377u;

		public static uint GL_AND_INVERTED = 5380u;

		public static uint GL_AND_REVERSE = 5378u;

		public static uint GL_ANY_SAMPLES_PASSED = 35887u;

		/// <summary>
		/// Suffixed aliases such as GL_ARRAY_BUFFER_ARB hold the same number as the core name, so
		/// code may use either; the native call cannot tell them apart. GL_ELEMENT_ARRAY_BUFFER is
		/// the next value, 34963.
		/// </summary>
		public static uint GL_ARRAY_BUFFER = 34962u;

		public static uint GL_ARRAY_BUFFER_ARB = 34962u;

		public static uint GL_ARRAY_BUFFER_BINDING = 34964u;

		public static uint GL_ARRAY_BUFFER_BINDING_ARB = 34964u;

		public static uint GL_ATTACHED_SHADERS = 35717u;

		public static uint GL_ATTRIB_STACK_DEPTH = 2992u;

		public static uint GL_AUTO_NORMAL = 3456u;

		public static uint GL_AUX_BUFFERS = 3072u;

		/// <summary>
		/// Buffer names run from GL_FRONT_LEFT (1024) through FRONT_RIGHT, BACK_LEFT, BACK_RIGHT,
		/// FRONT, BACK, LEFT, RIGHT and FRONT_AND_BACK (1032), then the auxiliary buffers GL_AUX0
		/// to GL_AUX3 at 1033 to 1036; GL_AUX_BUFFERS (3072) queries how many exist.
		/// </summary>
		public static uint GL_AUX0 = 1033u;

		public static uint GL_AUX1 = 1034u;

		public static uint GL_AUX2 = 1035u;

		public static uint GL_AUX3 = 1036u;

		/// <summary>
		/// GL_BACK also selects the back faces for culling and for polygon mode; with GL_CULL_FACE
		/// enabled and the default winding GL_CCW, triangles wound clockwise on screen are the back
		/// faces.
		/// </summary>
		public static uint GL_BACK = 1029u;

		public static uint GL_BACK_LEFT = 1026u;

		public static uint GL_BACK_RIGHT = 1027u;

		/// <summary>
		/// GL_BGR and GL_BGRA reverse the component order of GL_RGB and GL_RGBA. With GL_BGRA and
		/// GL_UNSIGNED_BYTE, GetTexImage writes each pixel as blue, green, red, alpha, so byte 2 of
		/// a pixel holds red.
		/// </summary>
		public static uint GL_BGR = 32992u;

		public static uint GL_BGR_EXT = 32992u;

		public static uint GL_BGR_INTEGER = 36250u;

		public static uint GL_BGRA = 32993u;

		public static uint GL_BGRA_EXT = 32993u;

		public static uint GL_BGRA_INTEGER = 36251u;

		public static uint GL_BITMAP = 6656u;

		public static uint GL_BITMAP_TOKEN = 1796u;

		/// <summary>
		/// A capability for Enable and Disable. With blending on and the blend function left at its
		/// default of GL_ONE for the source and GL_ZERO for the destination, the output equals the
		/// incoming fragment, so enabling GL_BLEND alone changes nothing visible.
		/// </summary>
		public static uint GL_BLEND = 3042u;

		public static uint GL_BLEND_COLOR_EXT = 32773u;

		public static uint GL_BLEND_DST = 3040u;

		public static uint GL_BLEND_DST_ALPHA = 32970u;

		public static uint GL_BLEND_DST_ALPHA_EXT = 32970u;

		public static uint GL_BLEND_DST_RGB = 32968u;

		public static uint GL_BLEND_DST_RGB_EXT = 32968u;

		/// <summary>
		/// Blend-equation names: GL_BLEND_EQUATION_RGB and GL_BLEND_EQUATION_EXT share 32777, and
		/// the equations they report are GL_FUNC_ADD_EXT (32774), GL_MIN_EXT (32775) and GL_MAX_EXT
		/// (32776).
		/// </summary>
		public static uint GL_BLEND_EQUATION_ALPHA = 34877u;

		public static uint GL_BLEND_EQUATION_ALPHA_EXT = 34877u;

		public static uint GL_BLEND_EQUATION_EXT = 32777u;

		public static uint GL_BLEND_EQUATION_RGB = 32777u;

		public static uint GL_BLEND_EQUATION_RGB_EXT = 32777u;

		public static uint GL_BLEND_SRC = 3041u;

		public static uint GL_BLEND_SRC_ALPHA = 32971u;

		public static uint GL_BLEND_SRC_ALPHA_EXT = 32971u;

		public static uint GL_BLEND_SRC_RGB = 32969u;

		public static uint GL_BLEND_SRC_RGB_EXT = 32969u;

		public static uint GL_BLUE = 6405u;

		public static uint GL_BLUE_BIAS = 3355u;

		public static uint GL_BLUE_BITS = 3412u;

		public static uint GL_BLUE_INTEGER = 36246u;

		public static uint GL_BLUE_SCALE = 3354u;

		/// <summary>
		/// Uniform and attribute type codes start at GL_FLOAT_VEC2 (35664): float vectors, int
		/// vectors, bool and bool vectors, square float matrices up to 35676, then the sampler
		/// types from 35677. Active-uniform queries return one of these to describe a variable.
		/// </summary>
		public static uint GL_BOOL = 35670u;

		public static uint GL_BOOL_ARB = 35670u;

		public static uint GL_BOOL_VEC2 = 35671u;

		public static uint GL_BOOL_VEC2_ARB = 35671u;

		public static uint GL_BOOL_VEC3 = 35672u;

		public static uint GL_BOOL_VEC3_ARB = 35672u;

		public static uint GL_BOOL_VEC4 = 35673u;

		public static uint GL_BOOL_VEC4_ARB = 35673u;

		/// <summary>
		/// Buffer mapping queries: GL_BUFFER_ACCESS, GL_BUFFER_MAPPED and GL_BUFFER_MAP_POINTER are
		/// consecutive (35003 to 35005), while the range-mapping queries sit apart at 37151 to
		/// 37153.
		/// </summary>
		public static uint GL_BUFFER_ACCESS = 35003u;

		public static uint GL_BUFFER_ACCESS_ARB = 35003u;

		public static uint GL_BUFFER_ACCESS_FLAGS = 37151u;

		public static uint GL_BUFFER_MAP_LENGTH = 37152u;

		public static uint GL_BUFFER_MAP_OFFSET = 37153u;

		public static uint GL_BUFFER_MAP_POINTER = 35005u;

		public static uint GL_BUFFER_MAP_POINTER_ARB = 35005u;

		public static uint GL_BUFFER_MAPPED = 35004u;

		public static uint GL_BUFFER_MAPPED_ARB = 35004u;

		public static uint GL_BUFFER_SIZE = 34660u;

		public static uint GL_BUFFER_SIZE_ARB = 34660u;

		public static uint GL_BUFFER_USAGE = 34661u;

		public static uint GL_BUFFER_USAGE_ARB = 34661u;

		public static uint GL_BYTE = 5120u;

		/// <summary>
		/// The interleaved-array formats run from GL_V2F (10784) to GL_T4F_C4F_N3F_V4F (10797),
		/// fourteen layouts. The name spells the per-vertex layout: GL_T2F_N3F_V3F is 2 + 3 + 3 = 8
		/// floats, so 32 bytes per vertex.
		/// </summary>
		public static uint GL_C3F_V3F = 10788u;

		public static uint GL_C4F_N3F_V3F = 10790u;

		public static uint GL_C4UB_V2F = 10786u;

		public static uint GL_C4UB_V3F = 10787u;

		/// <summary>
		/// Front-face winding values, GL_CW (2304) and GL_CCW (2305); GL_FRONT_FACE (2886) reports
		/// which one is set, and counter-clockwise is the default.
		/// </summary>
		public static uint GL_CCW = 2305u;

		/// <summary>
		/// Wrap modes passed through TexParameter with GL_TEXTURE_WRAP_S or GL_TEXTURE_WRAP_T:
		/// GL_CLAMP (10496), GL_REPEAT (10497, the default), GL_CLAMP_TO_BORDER (33069),
		/// GL_CLAMP_TO_EDGE (33071) and GL_MIRRORED_REPEAT (33648).
		/// </summary>
		public static uint GL_CLAMP = 10496u;

		public static uint GL_CLAMP_READ_COLOR = 35100u;

		public static uint GL_CLAMP_TO_BORDER = 33069u;

		public static uint GL_CLAMP_TO_BORDER_ARB = 33069u;

		public static uint GL_CLAMP_TO_EDGE = 33071u;

		public static uint GL_CLAMP_TO_EDGE_SGIS = 33071u;

		public static uint GL_CLEAR = 5376u;

		public static uint GL_CLIENT_ACTIVE_TEXTURE_ARB = 34017u;

		/// <summary>
		/// 4294967295 is uint.MaxValue, every bit set. The client attribute bits form their own
		/// set: GL_CLIENT_PIXEL_STORE_BIT is 1 and GL_CLIENT_VERTEX_ARRAY_BIT is 2, numbers that in
		/// the server mask mean GL_CURRENT_BIT and GL_POINT_BIT.
		/// </summary>
		public static uint GL_CLIENT_ALL_ATTRIB_BITS = 4294967295u;

		public static uint GL_CLIENT_ATTRIB_STACK_DEPTH = 2993u;

		public static uint GL_CLIENT_PIXEL_STORE_BIT = 1u;

		public static uint GL_CLIENT_VERTEX_ARRAY_BIT = 2u;

		/// <summary>
		/// Clip distance i is 12288 + i, so GL_CLIP_DISTANCE5 is 12293, the same number as
		/// GL_CLIP_PLANE5; the names are aliases for the same enable slots, with distances going up
		/// to 7 and planes up to 5.
		/// </summary>
		public static uint GL_CLIP_DISTANCE0 = 12288u;

		public static uint GL_CLIP_DISTANCE1 = 12289u;

		public static uint GL_CLIP_DISTANCE2 = 12290u;

		public static uint GL_CLIP_DISTANCE3 = 12291u;

		public static uint GL_CLIP_DISTANCE4 = 12292u;

		public static uint GL_CLIP_DISTANCE5 = 12293u;

		public static uint GL_CLIP_DISTANCE6 = 12294u;

		public static uint GL_CLIP_DISTANCE7 = 12295u;

		public static uint GL_CLIP_PLANE0 = 12288u;

		public static uint GL_CLIP_PLANE1 = 12289u;

		public static uint GL_CLIP_PLANE2 = 12290u;

		public static uint GL_CLIP_PLANE3 = 12291u;

		public static uint GL_CLIP_PLANE4 = 12292u;

		public static uint GL_CLIP_PLANE5 = 12293u;

		public static uint GL_COEFF = 2560u;

		/// <summary>
		/// GL_COLOR (6144), GL_DEPTH (6145) and GL_STENCIL (6146) choose which buffer a pixel copy
		/// reads.
		/// </summary>
		public static uint GL_COLOR = 6144u;

		/// <summary>
		/// The client-side array enables run from GL_VERTEX_ARRAY (32884) through NORMAL, COLOR,
		/// INDEX and TEXTURE_COORD to GL_EDGE_FLAG_ARRAY (32889); each array's size, type, stride
		/// and pointer queries sit in the 32890 to 32915 range.
		/// </summary>
		public static uint GL_COLOR_ARRAY = 32886u;

		public static uint GL_COLOR_ARRAY_BUFFER_BINDING_ARB = 34968u;

		public static uint GL_COLOR_ARRAY_COUNT_EXT = 32900u;

		public static uint GL_COLOR_ARRAY_EXT = 32886u;

		public static uint GL_COLOR_ARRAY_POINTER = 32912u;

		public static uint GL_COLOR_ARRAY_POINTER_EXT = 32912u;

		public static uint GL_COLOR_ARRAY_SIZE = 32897u;

		public static uint GL_COLOR_ARRAY_SIZE_EXT = 32897u;

		public static uint GL_COLOR_ARRAY_STRIDE = 32899u;

		public static uint GL_COLOR_ARRAY_STRIDE_EXT = 32899u;

		public static uint GL_COLOR_ARRAY_TYPE = 32898u;

		public static uint GL_COLOR_ARRAY_TYPE_EXT = 32898u;

		/// <summary>
		/// Color attachment i is 36064 + i for i from 0 to 15, so GL_COLOR_ATTACHMENT10_EXT is
		/// 36074; GL_MAX_COLOR_ATTACHMENTS_EXT (36063), the value just below the run, reports how
		/// many are usable.
		/// </summary>
		public static uint GL_COLOR_ATTACHMENT0_EXT = 36064u;

		public static uint GL_COLOR_ATTACHMENT1_EXT = 36065u;

		public static uint GL_COLOR_ATTACHMENT10_EXT = 36074u;

		public static uint GL_COLOR_ATTACHMENT11_EXT = 36075u;

		public static uint GL_COLOR_ATTACHMENT12_EXT = 36076u;

		public static uint GL_COLOR_ATTACHMENT13_EXT = 36077u;

		public static uint GL_COLOR_ATTACHMENT14_EXT = 36078u;

		public static uint GL_COLOR_ATTACHMENT15_EXT = 36079u;

		public static uint GL_COLOR_ATTACHMENT2_EXT = 36066u;

		public static uint GL_COLOR_ATTACHMENT3_EXT = 36067u;

		public static uint GL_COLOR_ATTACHMENT4_EXT = 36068u;

		public static uint GL_COLOR_ATTACHMENT5_EXT = 36069u;

		public static uint GL_COLOR_ATTACHMENT6_EXT = 36070u;

		public static uint GL_COLOR_ATTACHMENT7_EXT = 36071u;

		public static uint GL_COLOR_ATTACHMENT8_EXT = 36072u;

		public static uint GL_COLOR_ATTACHMENT9_EXT = 36073u;

		/// <summary>
		/// Clear-mask bit 14. Masks are ORed: 16384 | 256 (depth) | 1024 (stencil) = 17664 clears
		/// all three buffers. The same number 16384 is GL_LIGHT0, so a light name passed where a
		/// mask is expected selects the color buffer instead.
		/// </summary>
		public static uint GL_COLOR_BUFFER_BIT = 16384u;

		public static uint GL_COLOR_CLEAR_VALUE = 3106u;

		public static uint GL_COLOR_INDEX = 6400u;

		public static uint GL_COLOR_INDEX1_EXT = 32994u;

		public static uint GL_COLOR_INDEX12_EXT = 32998u;

		public static uint GL_COLOR_INDEX16_EXT = 32999u;

		public static uint GL_COLOR_INDEX2_EXT = 32995u;

		public static uint GL_COLOR_INDEX4_EXT = 32996u;

		public static uint GL_COLOR_INDEX8_EXT = 32997u;

		public static uint GL_COLOR_INDEXES = 5635u;

		/// <summary>
		/// GL_COLOR_LOGIC_OP (3058) enables logic operations in RGBA mode and GL_INDEX_LOGIC_OP
		/// (3057) in color-index mode; the operation is read back through GL_LOGIC_OP_MODE (3056).
		/// </summary>
		public static uint GL_COLOR_LOGIC_OP = 3058u;

		/// <summary>
		/// A capability for Enable. While enabled, the Color methods also set the material
		/// parameter named by GL_COLOR_MATERIAL_PARAMETER, which defaults to GL_AMBIENT_AND_DIFFUSE
		/// (5634), so lit geometry follows the current color.
		/// </summary>
		public static uint GL_COLOR_MATERIAL = 2903u;

		public static uint GL_COLOR_MATERIAL_FACE = 2901u;

		public static uint GL_COLOR_MATERIAL_PARAMETER = 2902u;

		public static uint GL_COLOR_MATRIX_SGI = 32945u;

		public static uint GL_COLOR_MATRIX_STACK_DEPTH_SGI = 32946u;

		public static uint GL_COLOR_SUM_ARB = 33880u;

		public static uint GL_COLOR_SUM_EXT = 33880u;

		public static uint GL_COLOR_TABLE_ALPHA_SIZE_EXT = 32989u;

		public static uint GL_COLOR_TABLE_ALPHA_SIZE_SGI = 32989u;

		public static uint GL_COLOR_TABLE_BIAS_SGI = 32983u;

		public static uint GL_COLOR_TABLE_BLUE_SIZE_EXT = 32988u;

		public static uint GL_COLOR_TABLE_BLUE_SIZE_SGI = 32988u;

		public static uint GL_COLOR_TABLE_FORMAT_EXT = 32984u;

		public static uint GL_COLOR_TABLE_FORMAT_SGI = 32984u;

		public static uint GL_COLOR_TABLE_GREEN_SIZE_EXT = 32987u;

		public static uint GL_COLOR_TABLE_GREEN_SIZE_SGI = 32987u;

		public static uint GL_COLOR_TABLE_INTENSITY_SIZE_EXT = 32991u;

		public static uint GL_COLOR_TABLE_INTENSITY_SIZE_SGI = 32991u;

		public static uint GL_COLOR_TABLE_LUMINANCE_SIZE_EXT = 32990u;

		public static uint GL_COLOR_TABLE_LUMINANCE_SIZE_SGI = 32990u;

		public static uint GL_COLOR_TABLE_RED_SIZE_EXT = 32986u;

		public static uint GL_COLOR_TABLE_RED_SIZE_SGI = 32986u;

		public static uint GL_COLOR_TABLE_SCALE_SGI = 32982u;

		public static uint GL_COLOR_TABLE_SGI = 32976u;

		public static uint GL_COLOR_TABLE_WIDTH_EXT = 32985u;

		public static uint GL_COLOR_TABLE_WIDTH_SGI = 32985u;

		/// <summary>
		/// Queries the four color write flags; while a flag is off, the matching channel keeps its
		/// old value both when drawing and when clearing.
		/// </summary>
		public static uint GL_COLOR_WRITEMASK = 3107u;

		/// <summary>
		/// Texture-combine names for TexEnv. Since TexEnv takes a float, an enumerant such as
		/// GL_DOT3_RGB_ARB (34478) reaches the native call as 34478.0f; every integer below 2^24 =
		/// 16777216 converts to float exactly, which covers all GL values here.
		/// </summary>
		public static uint GL_COMBINE_ALPHA_ARB = 34162u;

		public static uint GL_COMBINE_ARB = 34160u;

		public static uint GL_COMBINE_RGB_ARB = 34161u;

		public static uint GL_COMPARE_R_TO_TEXTURE_ARB = 34894u;

		public static uint GL_COMPARE_REF_TO_TEXTURE = 34894u;

		/// <summary>
		/// Display-list modes: GL_COMPILE (4864) only records commands, while
		/// GL_COMPILE_AND_EXECUTE (4865) records and runs them at once.
		/// </summary>
		public static uint GL_COMPILE = 4864u;

		public static uint GL_COMPILE_AND_EXECUTE = 4865u;

		/// <summary>
		/// Shader and program status queries run from GL_DELETE_STATUS (35712) through
		/// COMPILE_STATUS, LINK_STATUS, VALIDATE_STATUS and INFO_LOG_LENGTH to
		/// GL_ACTIVE_ATTRIBUTE_MAX_LENGTH (35722); a status query answers GL_TRUE (1) or GL_FALSE
		/// (0).
		/// </summary>
		public static uint GL_COMPILE_STATUS = 35713u;

		public static uint GL_COMPRESSED_ALPHA_ARB = 34025u;

		public static uint GL_COMPRESSED_INTENSITY_ARB = 34028u;

		public static uint GL_COMPRESSED_LUMINANCE_ALPHA_ARB = 34027u;

		public static uint GL_COMPRESSED_LUMINANCE_ARB = 34026u;

		/// <summary>
		/// Generic compressed internal formats; the driver picks the actual encoding, and
		/// GL_TEXTURE_COMPRESSED (34465) tells afterwards whether a level was compressed.
		/// </summary>
		public static uint GL_COMPRESSED_RED = 33317u;

		public static uint GL_COMPRESSED_RG = 33318u;

		public static uint GL_COMPRESSED_RGB = 34029u;

		public static uint GL_COMPRESSED_RGB_ARB = 34029u;

		public static uint GL_COMPRESSED_RGBA = 34030u;

		public static uint GL_COMPRESSED_RGBA_ARB = 34030u;

		public static uint GL_COMPRESSED_SLUMINANCE_ALPHA_EXT = 35915u;

		public static uint GL_COMPRESSED_SLUMINANCE_EXT = 35914u;

		public static uint GL_COMPRESSED_SRGB = 35912u;

		public static uint GL_COMPRESSED_SRGB_ALPHA = 35913u;

		public static uint GL_COMPRESSED_SRGB_ALPHA_EXT = 35913u;

		public static uint GL_COMPRESSED_SRGB_ALPHA_S3TC_DXT1_EXT = 35917u;

		public static uint GL_COMPRESSED_SRGB_ALPHA_S3TC_DXT3_EXT = 35918u;

		public static uint GL_COMPRESSED_SRGB_ALPHA_S3TC_DXT5_EXT = 35919u;

		public static uint GL_COMPRESSED_SRGB_EXT = 35912u;

		public static uint GL_COMPRESSED_SRGB_S3TC_DXT1_EXT = 35916u;

		public static uint GL_COMPRESSED_TEXTURE_FORMATS = 34467u;

		public static uint GL_COMPRESSED_TEXTURE_FORMATS_ARB = 34467u;

		public static uint GL_CONSTANT_ALPHA_EXT = 32771u;

		public static uint GL_CONSTANT_ARB = 34166u;

		public static uint GL_CONSTANT_ATTENUATION = 4615u;

		public static uint GL_CONSTANT_COLOR_EXT = 32769u;

		/// <summary>
		/// Profile bits come from their own small mask: GL_CONTEXT_CORE_PROFILE_BIT is 1 and
		/// GL_CONTEXT_COMPATIBILITY_PROFILE_BIT is 2, tested against the value of
		/// GL_CONTEXT_PROFILE_MASK (37158). The forward-compatible flag, also 1, is tested against
		/// GL_CONTEXT_FLAGS instead.
		/// </summary>
		public static uint GL_CONTEXT_COMPATIBILITY_PROFILE_BIT = 2u;

		public static uint GL_CONTEXT_CORE_PROFILE_BIT = 1u;

		public static uint GL_CONTEXT_FLAG_FORWARD_COMPATIBLE_BIT = 1u;

		public static uint GL_CONTEXT_FLAGS = 33310u;

		public static uint GL_CONTEXT_PROFILE_MASK = 37158u;

		public static uint GL_COORD_REPLACE_ARB = 34914u;

		public static uint GL_COPY = 5379u;

		public static uint GL_COPY_INVERTED = 5388u;

		public static uint GL_COPY_PIXEL_TOKEN = 1798u;

		/// <summary>
		/// GL_CULL_FACE (2884) is the capability for Enable, GL_CULL_FACE_MODE (2885) queries which
		/// faces are culled, and GL_FRONT_FACE (2886) queries the winding that counts as front.
		/// </summary>
		public static uint GL_CULL_FACE = 2884u;

		public static uint GL_CULL_FACE_MODE = 2885u;

		/// <summary>
		/// Bit 0 of the attribute mask. The number 1 is also GL_ONE, GL_TRUE and GL_LINES, so
		/// Begin(GL_CURRENT_BIT) would start line drawing; the meaning always comes from the
		/// receiving parameter.
		/// </summary>
		public static uint GL_CURRENT_BIT = 1u;

		public static uint GL_CURRENT_COLOR = 2816u;

		public static uint GL_CURRENT_FOG_COORDINATE_EXT = 33875u;

		public static uint GL_CURRENT_INDEX = 2817u;

		public static uint GL_CURRENT_MATRIX_ARB = 34369u;

		public static uint GL_CURRENT_MATRIX_STACK_DEPTH_ARB = 34368u;

		public static uint GL_CURRENT_NORMAL = 2818u;

		public static uint GL_CURRENT_PROGRAM = 35725u;

		public static uint GL_CURRENT_QUERY = 34917u;

		public static uint GL_CURRENT_QUERY_ARB = 34917u;

		public static uint GL_CURRENT_RASTER_COLOR = 2820u;

		public static uint GL_CURRENT_RASTER_DISTANCE = 2825u;

		public static uint GL_CURRENT_RASTER_INDEX = 2821u;

		public static uint GL_CURRENT_RASTER_POSITION = 2823u;

		public static uint GL_CURRENT_RASTER_POSITION_VALID = 2824u;

		public static uint GL_CURRENT_RASTER_TEXTURE_COORDS = 2822u;

		public static uint GL_CURRENT_SECONDARY_COLOR_EXT = 33881u;

		public static uint GL_CURRENT_TEXTURE_COORDS = 2819u;

		public static uint GL_CURRENT_VERTEX_ATTRIB = 34342u;

		public static uint GL_CURRENT_VERTEX_ATTRIB_ARB = 34342u;

		public static uint GL_CW = 2304u;

		/// <summary>
		/// Texture environment modes set through TexEnv(GL_TEXTURE_ENV, GL_TEXTURE_ENV_MODE, mode):
		/// GL_MODULATE (8448, the default) multiplies texel by fragment color, GL_DECAL (8449)
		/// blends by texel alpha, and GL_REPLACE (7681) and GL_ADD (260) come from other runs.
		/// </summary>
		public static uint GL_DECAL = 8449u;

		/// <summary>
		/// Stencil operations: GL_KEEP (7680), GL_REPLACE (7681), GL_INCR (7682) and GL_DECR (7683)
		/// clamp at the ends of the stencil range, while GL_INCR_WRAP (34055) and GL_DECR_WRAP
		/// (34056) wrap around; GL_INVERT (5386) is shared with the logic operations.
		/// </summary>
		public static uint GL_DECR = 7683u;

		public static uint GL_DECR_WRAP = 34056u;

		public static uint GL_DECR_WRAP_EXT = 34056u;

		public static uint GL_DELETE_STATUS = 35712u;

		public static uint GL_DEPTH = 6145u;

		public static uint GL_DEPTH_ATTACHMENT_EXT = 36096u;

		public static uint GL_DEPTH_BIAS = 3359u;

		public static uint GL_DEPTH_BITS = 3414u;

		public static uint GL_DEPTH_BUFFER = 33315u;

		/// <summary>
		/// Clear-mask bit 8 and attribute bit 8; 256 is also GL_ACCUM. Clearing depth writes
		/// GL_DEPTH_CLEAR_VALUE (2931), which defaults to 1.0.
		/// </summary>
		public static uint GL_DEPTH_BUFFER_BIT = 256u;

		public static uint GL_DEPTH_CLEAR_VALUE = 2931u;

		public static uint GL_DEPTH_COMPONENT = 6402u;

		/// <summary>
		/// Sized depth formats GL_DEPTH_COMPONENT16, 24 and 32 take the consecutive values 33189 to
		/// 33191; each suffixed alias repeats the same value.
		/// </summary>
		public static uint GL_DEPTH_COMPONENT16 = 33189u;

		public static uint GL_DEPTH_COMPONENT16_ARB = 33189u;

		public static uint GL_DEPTH_COMPONENT24 = 33190u;

		public static uint GL_DEPTH_COMPONENT24_ARB = 33190u;

		public static uint GL_DEPTH_COMPONENT32 = 33191u;

		public static uint GL_DEPTH_COMPONENT32_ARB = 33191u;

		/// <summary>
		/// Queries the depth comparison; its default is GL_LESS (513), so a fragment at exactly the
		/// stored depth fails until the function is changed to GL_LEQUAL (515).
		/// </summary>
		public static uint GL_DEPTH_FUNC = 2932u;

		public static uint GL_DEPTH_RANGE = 2928u;

		public static uint GL_DEPTH_SCALE = 3358u;

		/// <summary>
		/// A capability for Enable. Depth writes are governed separately by DepthMask, so with the
		/// test enabled and DepthMask(false), stored depths are compared but never changed.
		/// </summary>
		public static uint GL_DEPTH_TEST = 2929u;

		public static uint GL_DEPTH_TEXTURE_MODE_ARB = 34891u;

		/// <summary>
		/// Reports the flag last set by DepthMask, as GL_TRUE (1) or GL_FALSE (0).
		/// </summary>
		public static uint GL_DEPTH_WRITEMASK = 2930u;

		public static uint GL_DIFFUSE = 4609u;

		public static uint GL_DITHER = 3024u;

		public static uint GL_DOMAIN = 2562u;

		/// <summary>
		/// Hint modes: GL_DONT_CARE (4352), GL_FASTEST (4353) and GL_NICEST (4354), passed with a
		/// hint target such as GL_PERSPECTIVE_CORRECTION_HINT (3152).
		/// </summary>
		public static uint GL_DONT_CARE = 4352u;

		public static uint GL_DOT3_RGB_ARB = 34478u;

		public static uint GL_DOT3_RGBA_ARB = 34479u;

		public static uint GL_DOUBLE = 5130u;

		public static uint GL_DOUBLE_EXT = 1u;

		public static uint GL_DOUBLEBUFFER = 3122u;

		public static uint GL_DRAW_BUFFER = 3073u;

		/// <summary>
		/// Draw buffer i is 34853 + i for i from 0 to 15, so GL_DRAW_BUFFER15 is 34868;
		/// GL_MAX_DRAW_BUFFERS is the value just below, 34852.
		/// </summary>
		public static uint GL_DRAW_BUFFER0 = 34853u;

		public static uint GL_DRAW_BUFFER0_ARB = 34853u;

		public static uint GL_DRAW_BUFFER1 = 34854u;

		public static uint GL_DRAW_BUFFER1_ARB = 34854u;

		public static uint GL_DRAW_BUFFER10 = 34863u;

		public static uint GL_DRAW_BUFFER10_ARB = 34863u;

		public static uint GL_DRAW_BUFFER11 = 34864u;

		public static uint GL_DRAW_BUFFER11_ARB = 34864u;

		public static uint GL_DRAW_BUFFER12 = 34865u;

		public static uint GL_DRAW_BUFFER12_ARB = 34865u;

		public static uint GL_DRAW_BUFFER13 = 34866u;

		public static uint GL_DRAW_BUFFER13_ARB = 34866u;

		public static uint GL_DRAW_BUFFER14 = 34867u;

		public static uint GL_DRAW_BUFFER14_ARB = 34867u;

		public static uint GL_DRAW_BUFFER15 = 34868u;

		public static uint GL_DRAW_BUFFER15_ARB = 34868u;

		public static uint GL_DRAW_BUFFER2 = 34855u;

		public static uint GL_DRAW_BUFFER2_ARB = 34855u;

		public static uint GL_DRAW_BUFFER3 = 34856u;

		public static uint GL_DRAW_BUFFER3_ARB = 34856u;

		public static uint GL_DRAW_BUFFER4 = 34857u;

		public static uint GL_DRAW_BUFFER4_ARB = 34857u;

		public static uint GL_DRAW_BUFFER5 = 34858u;

		public static uint GL_DRAW_BUFFER5_ARB = 34858u;

		public static uint GL_DRAW_BUFFER6 = 34859u;

		public static uint GL_DRAW_BUFFER6_ARB = 34859u;

		public static uint GL_DRAW_BUFFER7 = 34860u;

		public static uint GL_DRAW_BUFFER7_ARB = 34860u;

		public static uint GL_DRAW_BUFFER8 = 34861u;

		public static uint GL_DRAW_BUFFER8_ARB = 34861u;

		public static uint GL_DRAW_BUFFER9 = 34862u;

		public static uint GL_DRAW_BUFFER9_ARB = 34862u;

		public static uint GL_DRAW_PIXEL_TOKEN = 1797u;

		/// <summary>
		/// Blend factors run from GL_SRC_COLOR (768) to GL_SRC_ALPHA_SATURATE (776), in the order
		/// SRC_COLOR, ONE_MINUS_SRC_COLOR, SRC_ALPHA, ONE_MINUS_SRC_ALPHA, DST_ALPHA,
		/// ONE_MINUS_DST_ALPHA, DST_COLOR, ONE_MINUS_DST_COLOR, with GL_ZERO (0) and GL_ONE (1)
		/// completing the set.
		/// </summary>
		public static uint GL_DST_ALPHA = 772u;

		public static uint GL_DST_COLOR = 774u;

		/// <summary>
		/// Buffer usage values follow 35040 + 4 * frequency + access, where frequency is 0 stream,
		/// 1 static, 2 dynamic and access is 0 draw, 1 read, 2 copy. For example, dynamic copy
		/// gives 35040 + 8 + 2 = 35050.
		/// </summary>
		public static uint GL_DYNAMIC_COPY = 35050u;

		public static uint GL_DYNAMIC_COPY_ARB = 35050u;

		public static uint GL_DYNAMIC_DRAW = 35048u;

		public static uint GL_DYNAMIC_DRAW_ARB = 35048u;

		public static uint GL_DYNAMIC_READ = 35049u;

		public static uint GL_DYNAMIC_READ_ARB = 35049u;

		public static uint GL_EDGE_FLAG = 2883u;

		public static uint GL_EDGE_FLAG_ARRAY = 32889u;

		public static uint GL_EDGE_FLAG_ARRAY_BUFFER_BINDING_ARB = 34971u;

		public static uint GL_EDGE_FLAG_ARRAY_COUNT_EXT = 32909u;

		public static uint GL_EDGE_FLAG_ARRAY_EXT = 32889u;

		public static uint GL_EDGE_FLAG_ARRAY_POINTER = 32915u;

		public static uint GL_EDGE_FLAG_ARRAY_POINTER_EXT = 32915u;

		public static uint GL_EDGE_FLAG_ARRAY_STRIDE = 32908u;

		public static uint GL_EDGE_FLAG_ARRAY_STRIDE_EXT = 32908u;

		public static uint GL_ELEMENT_ARRAY_BUFFER = 34963u;

		public static uint GL_ELEMENT_ARRAY_BUFFER_ARB = 34963u;

		public static uint GL_ELEMENT_ARRAY_BUFFER_BINDING = 34965u;

		public static uint GL_ELEMENT_ARRAY_BUFFER_BINDING_ARB = 34965u;

		public static uint GL_EMISSION = 5632u;

		/// <summary>
		/// Attribute bit 13, saving the enable flags such as GL_LIGHTING and GL_DEPTH_TEST when
		/// pushed.
		/// </summary>
		public static uint GL_ENABLE_BIT = 8192u;

		public static uint GL_EQUAL = 514u;

		public static uint GL_EQUIV = 5385u;

		public static uint GL_EVAL_BIT = 65536u;

		/// <summary>
		/// Fog modes: GL_EXP (2048) and GL_EXP2 (2049), plus GL_LINEAR (9729) from the filter run.
		/// 2048 is also GL_VIEWPORT_BIT, so the fog mode parameter is what gives it this meaning.
		/// </summary>
		public static uint GL_EXP = 2048u;

		public static uint GL_EXP2 = 2049u;

		/// <summary>
		/// GL_EXT_bgra and the other extension and version names that hold 1
		/// (GL_EXT_paletted_texture, GL_EXT_vertex_array, GL_VERSION_1_1, GLU_VERSION_1_1 and the
		/// like) are presence flags, not distinct enumerants; passed to Begin, 1 would select
		/// GL_LINES.
		/// </summary>
		public static uint GL_EXT_bgra = 1u;

		public static uint GL_EXT_paletted_texture = 1u;

		public static uint GL_EXT_vertex_array = 1u;

		/// <summary>
		/// String query names run from GL_VENDOR (7936) through GL_RENDERER and GL_VERSION to
		/// GL_EXTENSIONS (7939).
		/// </summary>
		public static uint GL_EXTENSIONS = 7939u;

		/// <summary>
		/// Texture-coordinate generation modes: GL_EYE_LINEAR (9216), GL_OBJECT_LINEAR (9217) and
		/// GL_SPHERE_MAP (9218), applied per coordinate once GL_TEXTURE_GEN_S to GL_TEXTURE_GEN_Q
		/// (3168 to 3171) are enabled.
		/// </summary>
		public static uint GL_EYE_LINEAR = 9216u;

		public static uint GL_EYE_PLANE = 9474u;

		/// <summary>
		/// DepthMask sends 0 for false, which matches this value. GL_FALSE shares 0 with GL_ZERO,
		/// GL_NONE, GL_NO_ERROR and GL_POINTS.
		/// </summary>
		public static uint GL_FALSE = 0u;

		public static uint GL_FASTEST = 4353u;

		/// <summary>
		/// Render modes: GL_RENDER (7168, the default), GL_FEEDBACK (7169) and GL_SELECT (7170).
		/// </summary>
		public static uint GL_FEEDBACK = 7169u;

		public static uint GL_FEEDBACK_BUFFER_POINTER = 3568u;

		public static uint GL_FEEDBACK_BUFFER_SIZE = 3569u;

		public static uint GL_FEEDBACK_BUFFER_TYPE = 3570u;

		/// <summary>
		/// Polygon rasterization modes: GL_POINT (6912), GL_LINE (6913) and GL_FILL (6914), set per
		/// face and read back through GL_POLYGON_MODE (2880).
		/// </summary>
		public static uint GL_FILL = 6914u;

		public static uint GL_FIXED_ONLY = 35101u;

		/// <summary>
		/// Shade models: GL_FLAT (7424) takes one vertex's color for the whole primitive, and
		/// GL_SMOOTH (7425, the default) interpolates across it.
		/// </summary>
		public static uint GL_FLAT = 7424u;

		public static uint GL_FLOAT = 5126u;

		/// <summary>
		/// Square matrix types GL_FLOAT_MAT2 to MAT4 are 35674 to 35676, while the non-square
		/// GL_FLOAT_MAT2x3 to GL_FLOAT_MAT4x3 run separately from 35685 to 35690.
		/// </summary>
		public static uint GL_FLOAT_MAT2 = 35674u;

		public static uint GL_FLOAT_MAT2_ARB = 35674u;

		public static uint GL_FLOAT_MAT2x3 = 35685u;

		public static uint GL_FLOAT_MAT2x4 = 35686u;

		public static uint GL_FLOAT_MAT3 = 35675u;

		public static uint GL_FLOAT_MAT3_ARB = 35675u;

		public static uint GL_FLOAT_MAT3x2 = 35687u;

		public static uint GL_FLOAT_MAT3x4 = 35688u;

		public static uint GL_FLOAT_MAT4 = 35676u;

		public static uint GL_FLOAT_MAT4_ARB = 35676u;

		public static uint GL_FLOAT_MAT4x2 = 35689u;

		public static uint GL_FLOAT_MAT4x3 = 35690u;

		public static uint GL_FLOAT_VEC2 = 35664u;

		public static uint GL_FLOAT_VEC2_ARB = 35664u;

		public static uint GL_FLOAT_VEC3 = 35665u;

		public static uint GL_FLOAT_VEC3_ARB = 35665u;

		public static uint GL_FLOAT_VEC4 = 35666u;

		public static uint GL_FLOAT_VEC4_ARB = 35666u;

		/// <summary>
		/// A capability for Enable; its parameters GL_FOG_INDEX, DENSITY, START, END, MODE and
		/// COLOR take 2913 to 2918, and the mode defaults to GL_EXP.
		/// </summary>
		public static uint GL_FOG = 2912u;

		public static uint GL_FOG_BIT = 128u;

		public static uint GL_FOG_COLOR = 2918u;

		public static uint GL_FOG_COORDINATE_ARRAY_BUFFER_BINDING_ARB = 34973u;

		public static uint GL_FOG_COORDINATE_ARRAY_EXT = 33879u;

		public static uint GL_FOG_COORDINATE_ARRAY_POINTER_EXT = 33878u;

		public static uint GL_FOG_COORDINATE_ARRAY_STRIDE_EXT = 33877u;

		public static uint GL_FOG_COORDINATE_ARRAY_TYPE_EXT = 33876u;

		public static uint GL_FOG_COORDINATE_EXT = 33873u;

		public static uint GL_FOG_COORDINATE_SOURCE_EXT = 33872u;

		public static uint GL_FOG_DENSITY = 2914u;

		public static uint GL_FOG_END = 2916u;

		public static uint GL_FOG_HINT = 3156u;

		public static uint GL_FOG_INDEX = 2913u;

		public static uint GL_FOG_MODE = 2917u;

		public static uint GL_FOG_START = 2915u;

		public static uint GL_FRAGMENT_DEPTH_EXT = 33874u;

		/// <summary>
		/// Shader stages: GL_FRAGMENT_SHADER (35632) and GL_VERTEX_SHADER (35633) are adjacent,
		/// while GL_GEOMETRY_SHADER (36313) lies in a later block.
		/// </summary>
		public static uint GL_FRAGMENT_SHADER = 35632u;

		public static uint GL_FRAGMENT_SHADER_ARB = 35632u;

		public static uint GL_FRAGMENT_SHADER_DERIVATIVE_HINT = 35723u;

		public static uint GL_FRAGMENT_SHADER_DERIVATIVE_HINT_ARB = 35723u;

		public static uint GL_FRAMEBUFFER_ATTACHMENT_LAYERED = 36263u;

		public static uint GL_FRAMEBUFFER_ATTACHMENT_OBJECT_NAME_EXT = 36049u;

		public static uint GL_FRAMEBUFFER_ATTACHMENT_OBJECT_TYPE_EXT = 36048u;

		public static uint GL_FRAMEBUFFER_ATTACHMENT_TEXTURE_3D_ZOFFSET_EXT = 36052u;

		public static uint GL_FRAMEBUFFER_ATTACHMENT_TEXTURE_CUBE_MAP_FACE_EXT = 36051u;

		public static uint GL_FRAMEBUFFER_ATTACHMENT_TEXTURE_LEVEL_EXT = 36050u;

		public static uint GL_FRAMEBUFFER_BINDING_EXT = 36006u;

		/// <summary>
		/// A framebuffer status check passes only when the result equals 36053. The incomplete and
		/// unsupported results take 36054 to 36061, with the multisample case at 36182 and the
		/// layer-target case at 36264.
		/// </summary>
		public static uint GL_FRAMEBUFFER_COMPLETE_EXT = 36053u;

		/// <summary>
		/// Object targets: GL_FRAMEBUFFER_EXT is 36160 and GL_RENDERBUFFER_EXT is 36161;
		/// renderbuffer size and bit-depth queries follow from 36162.
		/// </summary>
		public static uint GL_FRAMEBUFFER_EXT = 36160u;

		public static uint GL_FRAMEBUFFER_INCOMPLETE_ATTACHMENT_EXT = 36054u;

		public static uint GL_FRAMEBUFFER_INCOMPLETE_DIMENSIONS_EXT = 36057u;

		public static uint GL_FRAMEBUFFER_INCOMPLETE_DRAW_BUFFER_EXT = 36059u;

		public static uint GL_FRAMEBUFFER_INCOMPLETE_FORMATS_EXT = 36058u;

		public static uint GL_FRAMEBUFFER_INCOMPLETE_LAYER_TARGETS = 36264u;

		public static uint GL_FRAMEBUFFER_INCOMPLETE_MISSING_ATTACHMENT_EXT = 36055u;

		public static uint GL_FRAMEBUFFER_INCOMPLETE_MULTISAMPLE_EXT = 36182u;

		public static uint GL_FRAMEBUFFER_INCOMPLETE_READ_BUFFER_EXT = 36060u;

		public static uint GL_FRAMEBUFFER_SRGB_CAPABLE_EXT = 36282u;

		public static uint GL_FRAMEBUFFER_SRGB_EXT = 36281u;

		public static uint GL_FRAMEBUFFER_UNSUPPORTED_EXT = 36061u;

		public static uint GL_FRONT = 1028u;

		public static uint GL_FRONT_AND_BACK = 1032u;

		public static uint GL_FRONT_FACE = 2886u;

		public static uint GL_FRONT_LEFT = 1024u;

		public static uint GL_FRONT_RIGHT = 1025u;

		public static uint GL_FUNC_ADD_EXT = 32774u;

		public static uint GL_GENERATE_MIPMAP_HINT_SGIS = 33170u;

		public static uint GL_GENERATE_MIPMAP_SGIS = 33169u;

		public static uint GL_GEOMETRY_INPUT_TYPE = 35095u;

		public static uint GL_GEOMETRY_OUTPUT_TYPE = 35096u;

		public static uint GL_GEOMETRY_SHADER = 36313u;

		public static uint GL_GEOMETRY_VERTICES_OUT = 35094u;

		public static uint GL_GEQUAL = 518u;

		public static uint GL_GREATER = 516u;

		public static uint GL_GREEN = 6404u;

		public static uint GL_GREEN_BIAS = 3353u;

		public static uint GL_GREEN_BITS = 3411u;

		public static uint GL_GREEN_INTEGER = 36245u;

		public static uint GL_GREEN_SCALE = 3352u;

		/// <summary>
		/// Attribute bit 15; GL_EVAL_BIT (65536), GL_LIST_BIT (131072), GL_TEXTURE_BIT (262144) and
		/// GL_SCISSOR_BIT (524288) continue the doubling up to bit 19.
		/// </summary>
		public static uint GL_HINT_BIT = 32768u;

		public static uint GL_HISTOGRAM_ALPHA_SIZE_EXT = 32811u;

		public static uint GL_HISTOGRAM_BLUE_SIZE_EXT = 32810u;

		public static uint GL_HISTOGRAM_EXT = 32804u;

		public static uint GL_HISTOGRAM_FORMAT_EXT = 32807u;

		public static uint GL_HISTOGRAM_GREEN_SIZE_EXT = 32809u;

		public static uint GL_HISTOGRAM_LUMINANCE_SIZE_EXT = 32812u;

		public static uint GL_HISTOGRAM_RED_SIZE_EXT = 32808u;

		public static uint GL_HISTOGRAM_SINK_EXT = 32813u;

		public static uint GL_HISTOGRAM_WIDTH_EXT = 32806u;

		public static uint GL_INCR = 7682u;

		public static uint GL_INCR_WRAP = 34055u;

		public static uint GL_INCR_WRAP_EXT = 34055u;

		public static uint GL_INDEX_ARRAY = 32887u;

		public static uint GL_INDEX_ARRAY_BUFFER_BINDING_ARB = 34969u;

		public static uint GL_INDEX_ARRAY_COUNT_EXT = 32903u;

		public static uint GL_INDEX_ARRAY_EXT = 32887u;

		public static uint GL_INDEX_ARRAY_POINTER = 32913u;

		public static uint GL_INDEX_ARRAY_POINTER_EXT = 32913u;

		public static uint GL_INDEX_ARRAY_STRIDE = 32902u;

		public static uint GL_INDEX_ARRAY_STRIDE_EXT = 32902u;

		public static uint GL_INDEX_ARRAY_TYPE = 32901u;

		public static uint GL_INDEX_ARRAY_TYPE_EXT = 32901u;

		public static uint GL_INDEX_BITS = 3409u;

		public static uint GL_INDEX_CLEAR_VALUE = 3104u;

		public static uint GL_INDEX_LOGIC_OP = 3057u;

		public static uint GL_INDEX_MODE = 3120u;

		public static uint GL_INDEX_OFFSET = 3347u;

		public static uint GL_INDEX_SHIFT = 3346u;

		public static uint GL_INDEX_WRITEMASK = 3105u;

		public static uint GL_INFO_LOG_LENGTH = 35716u;

		/// <summary>
		/// GL_INT sits in the data-type run at 5124, between GL_UNSIGNED_SHORT (5123) and
		/// GL_UNSIGNED_INT (5125).
		/// </summary>
		public static uint GL_INT = 5124u;

		public static uint GL_INT_SAMPLER_1D = 36297u;

		public static uint GL_INT_SAMPLER_1D_ARRAY = 36302u;

		public static uint GL_INT_SAMPLER_2D = 36298u;

		public static uint GL_INT_SAMPLER_2D_ARRAY = 36303u;

		public static uint GL_INT_SAMPLER_2D_RECT = 36301u;

		public static uint GL_INT_SAMPLER_3D = 36299u;

		public static uint GL_INT_SAMPLER_BUFFER = 36304u;

		public static uint GL_INT_SAMPLER_CUBE = 36300u;

		public static uint GL_INT_SAMPLER_CUBE_MAP_ARRAY = 36878u;

		public static uint GL_INT_VEC2 = 35667u;

		public static uint GL_INT_VEC2_ARB = 35667u;

		public static uint GL_INT_VEC3 = 35668u;

		public static uint GL_INT_VEC3_ARB = 35668u;

		public static uint GL_INT_VEC4 = 35669u;

		public static uint GL_INT_VEC4_ARB = 35669u;

		/// <summary>
		/// Intensity formats repeat one value into all four channels; the sized versions
		/// GL_INTENSITY4, 8, 12 and 16 take 32842 to 32845.
		/// </summary>
		public static uint GL_INTENSITY = 32841u;

		public static uint GL_INTENSITY12 = 32844u;

		public static uint GL_INTENSITY16 = 32845u;

		public static uint GL_INTENSITY16F_ARB = 34845u;

		public static uint GL_INTENSITY32F_ARB = 34839u;

		public static uint GL_INTENSITY4 = 32842u;

		public static uint GL_INTENSITY8 = 32843u;

		public static uint GL_INTERLEAVED_ATTRIBS = 35980u;

		public static uint GL_INTERLEAVED_ATTRIBS_EXT = 35980u;

		public static uint GL_INTERPOLATE_ARB = 34165u;

		/// <summary>
		/// Error codes that GetError can return: GL_INVALID_ENUM (1280), GL_INVALID_VALUE (1281),
		/// GL_INVALID_OPERATION (1282), GL_STACK_OVERFLOW (1283), GL_STACK_UNDERFLOW (1284),
		/// GL_OUT_OF_MEMORY (1285) and the framebuffer case (1286). Any other non-zero result is
		/// not among these fields.
		/// </summary>
		public static uint GL_INVALID_ENUM = 1280u;

		public static uint GL_INVALID_FRAMEBUFFER_OPERATION_EXT = 1286u;

		public static uint GL_INVALID_OPERATION = 1282u;

		public static uint GL_INVALID_VALUE = 1281u;

		public static uint GL_INVERT = 5386u;

		public static uint GL_KEEP = 7680u;

		public static uint GL_LEFT = 1030u;

		public static uint GL_LEQUAL = 515u;

		public static uint GL_LESS = 513u;

		public static uint GL_LIGHT_MODEL_AMBIENT = 2899u;

		public static uint GL_LIGHT_MODEL_COLOR_CONTROL_EXT = 33272u;

		public static uint GL_LIGHT_MODEL_LOCAL_VIEWER = 2897u;

		public static uint GL_LIGHT_MODEL_TWO_SIDE = 2898u;

		/// <summary>
		/// Light i is 16384 + i, so GL_LIGHT7 is 16391; GL_MAX_LIGHTS (3377) reports how many the
		/// implementation has. Each light must be enabled separately and also needs GL_LIGHTING
		/// (2896) enabled.
		/// </summary>
		public static uint GL_LIGHT0 = 16384u;

		public static uint GL_LIGHT1 = 16385u;

		public static uint GL_LIGHT2 = 16386u;

		public static uint GL_LIGHT3 = 16387u;

		public static uint GL_LIGHT4 = 16388u;

		public static uint GL_LIGHT5 = 16389u;

		public static uint GL_LIGHT6 = 16390u;

		public static uint GL_LIGHT7 = 16391u;

		public static uint GL_LIGHTING = 2896u;

		public static uint GL_LIGHTING_BIT = 64u;

		public static uint GL_LINE = 6913u;

		public static uint GL_LINE_BIT = 4u;

		public static uint GL_LINE_LOOP = 2u;

		public static uint GL_LINE_RESET_TOKEN = 1799u;

		public static uint GL_LINE_SMOOTH = 2848u;

		public static uint GL_LINE_SMOOTH_HINT = 3154u;

		public static uint GL_LINE_STIPPLE = 2852u;

		public static uint GL_LINE_STIPPLE_PATTERN = 2853u;

		public static uint GL_LINE_STIPPLE_REPEAT = 2854u;

		public static uint GL_LINE_STRIP = 3u;

		public static uint GL_LINE_STRIP_ADJACENCY = 11u;

		public static uint GL_LINE_TOKEN = 1794u;

		/// <summary>
		/// Reports the width set by LineWidth. The widths the implementation supports are read
		/// through GL_ALIASED_LINE_WIDTH_RANGE (33902) or the smooth range, GL_LINE_WIDTH_RANGE
		/// (2850), which GL_SMOOTH_LINE_WIDTH_RANGE repeats.
		/// </summary>
		public static uint GL_LINE_WIDTH = 2849u;

		public static uint GL_LINE_WIDTH_GRANULARITY = 2851u;

		public static uint GL_LINE_WIDTH_RANGE = 2850u;

		/// <summary>
		/// Texture filters: GL_NEAREST (9728) and GL_LINEAR (9729) sample the base level only,
		/// while 9984 to 9987 add mipmaps in the order NEAREST_MIPMAP_NEAREST,
		/// LINEAR_MIPMAP_NEAREST, NEAREST_MIPMAP_LINEAR, LINEAR_MIPMAP_LINEAR.
		/// </summary>
		public static uint GL_LINEAR = 9729u;

		public static uint GL_LINEAR_ATTENUATION = 4616u;

		public static uint GL_LINEAR_MIPMAP_LINEAR = 9987u;

		public static uint GL_LINEAR_MIPMAP_NEAREST = 9985u;

		public static uint GL_LINES = 1u;

		public static uint GL_LINES_ADJACENCY = 10u;

		/// <summary>
		/// Becomes GL_TRUE only after a successful link; on GL_FALSE, GL_INFO_LOG_LENGTH (35716)
		/// gives the size of the log to fetch.
		/// </summary>
		public static uint GL_LINK_STATUS = 35714u;

		public static uint GL_LIST_BASE = 2866u;

		public static uint GL_LIST_BIT = 131072u;

		public static uint GL_LIST_INDEX = 2867u;

		public static uint GL_LIST_MODE = 2864u;

		public static uint GL_LOAD = 257u;

		public static uint GL_LOGIC_OP_MODE = 3056u;

		/// <summary>
		/// Point-sprite origins: GL_LOWER_LEFT (36001) and GL_UPPER_LEFT (36002), set through
		/// GL_POINT_SPRITE_COORD_ORIGIN, the value just below (36000).
		/// </summary>
		public static uint GL_LOWER_LEFT = 36001u;

		public static uint GL_LUMINANCE = 6409u;

		public static uint GL_LUMINANCE_ALPHA = 6410u;

		public static uint GL_LUMINANCE_ALPHA16F_ARB = 34847u;

		public static uint GL_LUMINANCE_ALPHA32F_ARB = 34841u;

		public static uint GL_LUMINANCE12 = 32833u;

		public static uint GL_LUMINANCE12_ALPHA12 = 32839u;

		public static uint GL_LUMINANCE12_ALPHA4 = 32838u;

		public static uint GL_LUMINANCE16 = 32834u;

		public static uint GL_LUMINANCE16_ALPHA16 = 32840u;

		public static uint GL_LUMINANCE16F_ARB = 34846u;

		public static uint GL_LUMINANCE32F_ARB = 34840u;

		public static uint GL_LUMINANCE4 = 32831u;

		public static uint GL_LUMINANCE4_ALPHA4 = 32835u;

		public static uint GL_LUMINANCE6_ALPHA2 = 32836u;

		public static uint GL_LUMINANCE8 = 32832u;

		public static uint GL_LUMINANCE8_ALPHA8 = 32837u;

		/// <summary>
		/// Version and extension queries are consecutive: GL_MAJOR_VERSION 33307, GL_MINOR_VERSION
		/// 33308, GL_NUM_EXTENSIONS 33309, GL_CONTEXT_FLAGS 33310.
		/// </summary>
		public static uint GL_MAJOR_VERSION = 33307u;

		public static uint GL_MAP_COLOR = 3344u;

		public static uint GL_MAP_STENCIL = 3345u;

		/// <summary>
		/// One-dimensional evaluator targets run from 3472 to 3480, and each two-dimensional target
		/// is the matching one-dimensional value plus 32: GL_MAP1_COLOR_4 3472 becomes
		/// GL_MAP2_COLOR_4 3504.
		/// </summary>
		public static uint GL_MAP1_COLOR_4 = 3472u;

		public static uint GL_MAP1_GRID_DOMAIN = 3536u;

		public static uint GL_MAP1_GRID_SEGMENTS = 3537u;

		public static uint GL_MAP1_INDEX = 3473u;

		public static uint GL_MAP1_NORMAL = 3474u;

		public static uint GL_MAP1_TEXTURE_COORD_1 = 3475u;

		public static uint GL_MAP1_TEXTURE_COORD_2 = 3476u;

		public static uint GL_MAP1_TEXTURE_COORD_3 = 3477u;

		public static uint GL_MAP1_TEXTURE_COORD_4 = 3478u;

		public static uint GL_MAP1_VERTEX_3 = 3479u;

		public static uint GL_MAP1_VERTEX_4 = 3480u;

		public static uint GL_MAP2_COLOR_4 = 3504u;

		public static uint GL_MAP2_GRID_DOMAIN = 3538u;

		public static uint GL_MAP2_GRID_SEGMENTS = 3539u;

		public static uint GL_MAP2_INDEX = 3505u;

		public static uint GL_MAP2_NORMAL = 3506u;

		public static uint GL_MAP2_TEXTURE_COORD_1 = 3507u;

		public static uint GL_MAP2_TEXTURE_COORD_2 = 3508u;

		public static uint GL_MAP2_TEXTURE_COORD_3 = 3509u;

		public static uint GL_MAP2_TEXTURE_COORD_4 = 3510u;

		public static uint GL_MAP2_VERTEX_3 = 3511u;

		public static uint GL_MAP2_VERTEX_4 = 3512u;

		/// <summary>
		/// Reports which stack the matrix methods act on: GL_MODELVIEW (5888), GL_PROJECTION (5889)
		/// or GL_TEXTURE (5890). Rotate, Scale, Translate, PushMatrix and PopMatrix all affect only
		/// that stack.
		/// </summary>
		public static uint GL_MATRIX_MODE = 2976u;

		/// <summary>
		/// Program matrix i is 35008 + i, so GL_MATRIX31_ARB is 35039.
		/// </summary>
		public static uint GL_MATRIX0_ARB = 35008u;

		public static uint GL_MATRIX1_ARB = 35009u;

		public static uint GL_MATRIX10_ARB = 35018u;

		public static uint GL_MATRIX11_ARB = 35019u;

		public static uint GL_MATRIX12_ARB = 35020u;

		public static uint GL_MATRIX13_ARB = 35021u;

		public static uint GL_MATRIX14_ARB = 35022u;

		public static uint GL_MATRIX15_ARB = 35023u;

		public static uint GL_MATRIX16_ARB = 35024u;

		public static uint GL_MATRIX17_ARB = 35025u;

		public static uint GL_MATRIX18_ARB = 35026u;

		public static uint GL_MATRIX19_ARB = 35027u;

		public static uint GL_MATRIX2_ARB = 35010u;

		public static uint GL_MATRIX20_ARB = 35028u;

		public static uint GL_MATRIX21_ARB = 35029u;

		public static uint GL_MATRIX22_ARB = 35030u;

		public static uint GL_MATRIX23_ARB = 35031u;

		public static uint GL_MATRIX24_ARB = 35032u;

		public static uint GL_MATRIX25_ARB = 35033u;

		public static uint GL_MATRIX26_ARB = 35034u;

		public static uint GL_MATRIX27_ARB = 35035u;

		public static uint GL_MATRIX28_ARB = 35036u;

		public static uint GL_MATRIX29_ARB = 35037u;

		public static uint GL_MATRIX3_ARB = 35011u;

		public static uint GL_MATRIX30_ARB = 35038u;

		public static uint GL_MATRIX31_ARB = 35039u;

		public static uint GL_MATRIX4_ARB = 35012u;

		public static uint GL_MATRIX5_ARB = 35013u;

		public static uint GL_MATRIX6_ARB = 35014u;

		public static uint GL_MATRIX7_ARB = 35015u;

		public static uint GL_MATRIX8_ARB = 35016u;

		public static uint GL_MATRIX9_ARB = 35017u;

		public static uint GL_MAX_3D_TEXTURE_SIZE = 32883u;

		public static uint GL_MAX_ARRAY_TEXTURE_LAYERS = 35071u;

		public static uint GL_MAX_ATTRIB_STACK_DEPTH = 3381u;

		public static uint GL_MAX_CLIENT_ATTRIB_STACK_DEPTH = 3387u;

		public static uint GL_MAX_CLIP_DISTANCES = 3378u;

		public static uint GL_MAX_CLIP_PLANES = 3378u;

		public static uint GL_MAX_COLOR_ATTACHMENTS_EXT = 36063u;

		public static uint GL_MAX_COLOR_MATRIX_STACK_DEPTH_SGI = 32947u;

		public static uint GL_MAX_COMBINED_TEXTURE_IMAGE_UNITS = 35661u;

		public static uint GL_MAX_COMBINED_TEXTURE_IMAGE_UNITS_ARB = 35661u;

		public static uint GL_MAX_CUBE_MAP_TEXTURE_SIZE = 34076u;

		public static uint GL_MAX_CUBE_MAP_TEXTURE_SIZE_EXT = 34076u;

		public static uint GL_MAX_DRAW_BUFFERS = 34852u;

		public static uint GL_MAX_DRAW_BUFFERS_ARB = 34852u;

		public static uint GL_MAX_ELEMENTS_INDICES = 33001u;

		public static uint GL_MAX_ELEMENTS_INDICES_EXT = 33001u;

		public static uint GL_MAX_ELEMENTS_INDICES_WIN = 33001u;

		public static uint GL_MAX_ELEMENTS_VERTICES = 33000u;

		public static uint GL_MAX_ELEMENTS_VERTICES_EXT = 33000u;

		public static uint GL_MAX_ELEMENTS_VERTICES_WIN = 33000u;

		public static uint GL_MAX_EVAL_ORDER = 3376u;

		public static uint GL_MAX_EXT = 32776u;

		public static uint GL_MAX_FRAGMENT_INPUT_COMPONENTS = 37157u;

		public static uint GL_MAX_FRAGMENT_UNIFORM_COMPONENTS = 35657u;

		public static uint GL_MAX_FRAGMENT_UNIFORM_COMPONENTS_ARB = 35657u;

		public static uint GL_MAX_GEOMETRY_INPUT_COMPONENTS = 37155u;

		public static uint GL_MAX_GEOMETRY_OUTPUT_COMPONENTS = 37156u;

		public static uint GL_MAX_GEOMETRY_OUTPUT_VERTICES = 36320u;

		public static uint GL_MAX_GEOMETRY_TEXTURE_IMAGE_UNITS = 35881u;

		public static uint GL_MAX_GEOMETRY_TOTAL_OUTPUT_COMPONENTS = 36321u;

		public static uint GL_MAX_GEOMETRY_UNIFORM_COMPONENTS = 36319u;

		public static uint GL_MAX_LIGHTS = 3377u;

		public static uint GL_MAX_LIST_NESTING = 2865u;

		/// <summary>
		/// The depth limit for PushMatrix on the modelview stack; pushing past it records
		/// GL_STACK_OVERFLOW (1283) and the stack is left as it was. The projection and texture
		/// stacks have their own limits at 3384 and 3385.
		/// </summary>
		public static uint GL_MAX_MODELVIEW_STACK_DEPTH = 3382u;

		public static uint GL_MAX_NAME_STACK_DEPTH = 3383u;

		public static uint GL_MAX_PIXEL_MAP_TABLE = 3380u;

		public static uint GL_MAX_PROGRAM_ADDRESS_REGISTERS_ARB = 34993u;

		public static uint GL_MAX_PROGRAM_ATTRIBS_ARB = 34989u;

		public static uint GL_MAX_PROGRAM_ENV_PARAMETERS_ARB = 34997u;

		public static uint GL_MAX_PROGRAM_INSTRUCTIONS_ARB = 34977u;

		public static uint GL_MAX_PROGRAM_LOCAL_PARAMETERS_ARB = 34996u;

		public static uint GL_MAX_PROGRAM_MATRICES_ARB = 34351u;

		public static uint GL_MAX_PROGRAM_MATRIX_STACK_DEPTH_ARB = 34350u;

		public static uint GL_MAX_PROGRAM_NATIVE_ADDRESS_REGISTERS_ARB = 34995u;

		public static uint GL_MAX_PROGRAM_NATIVE_ATTRIBS_ARB = 34991u;

		public static uint GL_MAX_PROGRAM_NATIVE_INSTRUCTIONS_ARB = 34979u;

		public static uint GL_MAX_PROGRAM_NATIVE_PARAMETERS_ARB = 34987u;

		public static uint GL_MAX_PROGRAM_NATIVE_TEMPORARIES_ARB = 34983u;

		public static uint GL_MAX_PROGRAM_PARAMETERS_ARB = 34985u;

		public static uint GL_MAX_PROGRAM_TEMPORARIES_ARB = 34981u;

		public static uint GL_MAX_PROGRAM_TEXEL_OFFSET = 35077u;

		public static uint GL_MAX_PROGRAM_TEXTURE_GATHER_OFFSET = 36447u;

		public static uint GL_MAX_PROJECTION_STACK_DEPTH = 3384u;

		public static uint GL_MAX_RECTANGLE_TEXTURE_SIZE = 34040u;

		public static uint GL_MAX_RECTANGLE_TEXTURE_SIZE_ARB = 34040u;

		public static uint GL_MAX_RENDERBUFFER_SIZE_EXT = 34024u;

		public static uint GL_MAX_SAMPLES_EXT = 36183u;

		public static uint GL_MAX_TEXTURE_BUFFER_SIZE = 35883u;

		public static uint GL_MAX_TEXTURE_IMAGE_UNITS = 34930u;

		public static uint GL_MAX_TEXTURE_LOD_BIAS = 34045u;

		public static uint GL_MAX_TEXTURE_LOD_BIAS_EXT = 34045u;

		/// <summary>
		/// The largest width or height a texture level may have; this bounds the buffer that
		/// GetTexImage can need for a two-dimensional level at size * size * bytes per pixel.
		/// </summary>
		public static uint GL_MAX_TEXTURE_SIZE = 3379u;

		public static uint GL_MAX_TEXTURE_STACK_DEPTH = 3385u;

		public static uint GL_MAX_TEXTURE_UNITS_ARB = 34018u;

		public static uint GL_MAX_TRANSFORM_FEEDBACK_INTERLEAVED_COMPONENTS = 35978u;

		public static uint GL_MAX_TRANSFORM_FEEDBACK_INTERLEAVED_COMPONENTS_EXT = 35978u;

		public static uint GL_MAX_TRANSFORM_FEEDBACK_SEPARATE_ATTRIBS = 35979u;

		public static uint GL_MAX_TRANSFORM_FEEDBACK_SEPARATE_ATTRIBS_EXT = 35979u;

		public static uint GL_MAX_TRANSFORM_FEEDBACK_SEPARATE_COMPONENTS = 35968u;

		public static uint GL_MAX_TRANSFORM_FEEDBACK_SEPARATE_COMPONENTS_EXT = 35968u;

		public static uint GL_MAX_VARYING_COMPONENTS = 35659u;

		public static uint GL_MAX_VARYING_FLOATS = 35659u;

		public static uint GL_MAX_VARYING_FLOATS_ARB = 35659u;

		public static uint GL_MAX_VERTEX_ATTRIBS = 34921u;

		public static uint GL_MAX_VERTEX_ATTRIBS_ARB = 34921u;

		public static uint GL_MAX_VERTEX_OUTPUT_COMPONENTS = 37154u;

		public static uint GL_MAX_VERTEX_TEXTURE_IMAGE_UNITS = 35660u;

		public static uint GL_MAX_VERTEX_TEXTURE_IMAGE_UNITS_ARB = 35660u;

		public static uint GL_MAX_VERTEX_UNIFORM_COMPONENTS = 35658u;

		public static uint GL_MAX_VERTEX_UNIFORM_COMPONENTS_ARB = 35658u;

		public static uint GL_MAX_VIEWPORT_DIMS = 3386u;

		public static uint GL_MIN_EXT = 32775u;

		public static uint GL_MIN_PROGRAM_TEXEL_OFFSET = 35076u;

		public static uint GL_MIN_PROGRAM_TEXTURE_GATHER_OFFSET = 36446u;

		public static uint GL_MIN_SAMPLE_SHADING_VALUE = 35895u;

		public static uint GL_MINMAX_EXT = 32814u;

		public static uint GL_MINMAX_FORMAT_EXT = 32815u;

		public static uint GL_MINMAX_SINK_EXT = 32816u;

		public static uint GL_MINOR_VERSION = 33308u;

		public static uint GL_MIRRORED_REPEAT = 33648u;

		public static uint GL_MIRRORED_REPEAT_ARB = 33648u;

		public static uint GL_MODELVIEW = 5888u;

		public static uint GL_MODELVIEW_MATRIX = 2982u;

		public static uint GL_MODELVIEW_STACK_DEPTH = 2979u;

		public static uint GL_MODULATE = 8448u;

		public static uint GL_MULT = 259u;

		/// <summary>
		/// A capability for Enable; it only has an effect when the framebuffer has sample buffers,
		/// as GL_SAMPLE_BUFFERS (32936) reports.
		/// </summary>
		public static uint GL_MULTISAMPLE = 32925u;

		public static uint GL_MULTISAMPLE_ARB = 32925u;

		public static uint GL_MULTISAMPLE_BIT_ARB = 536870912u;

		public static uint GL_N3F_V3F = 10789u;

		public static uint GL_NAME_STACK_DEPTH = 3440u;

		public static uint GL_NAND = 5390u;

		public static uint GL_NEAREST = 9728u;

		public static uint GL_NEAREST_MIPMAP_LINEAR = 9986u;

		public static uint GL_NEAREST_MIPMAP_NEAREST = 9984u;

		public static uint GL_NEVER = 512u;

		public static uint GL_NICEST = 4354u;

		/// <summary>
		/// GetError clears the flag it returns, so reading errors until this value comes back
		/// empties every pending flag.
		/// </summary>
		public static uint GL_NO_ERROR = 0u;

		/// <summary>
		/// GL_NONE is 0, the same number as GL_ZERO, GL_FALSE and GL_POINTS.
		/// </summary>
		public static uint GL_NONE = 0u;

		public static uint GL_NOOP = 5381u;

		public static uint GL_NOR = 5384u;

		public static uint GL_NORMAL_ARRAY = 32885u;

		public static uint GL_NORMAL_ARRAY_BUFFER_BINDING_ARB = 34967u;

		public static uint GL_NORMAL_ARRAY_COUNT_EXT = 32896u;

		public static uint GL_NORMAL_ARRAY_EXT = 32885u;

		public static uint GL_NORMAL_ARRAY_POINTER = 32911u;

		public static uint GL_NORMAL_ARRAY_POINTER_EXT = 32911u;

		public static uint GL_NORMAL_ARRAY_STRIDE = 32895u;

		public static uint GL_NORMAL_ARRAY_STRIDE_EXT = 32895u;

		public static uint GL_NORMAL_ARRAY_TYPE = 32894u;

		public static uint GL_NORMAL_ARRAY_TYPE_EXT = 32894u;

		public static uint GL_NORMAL_MAP_EXT = 34065u;

		/// <summary>
		/// After Scale, normals in lit geometry are scaled too. GL_NORMALIZE rescales every normal
		/// to unit length, while GL_RESCALE_NORMAL_EXT (32826) only undoes a uniform scale such as
		/// Scale(2, 2, 2).
		/// </summary>
		public static uint GL_NORMALIZE = 2977u;

		public static uint GL_NOTEQUAL = 517u;

		public static uint GL_NUM_COMPRESSED_TEXTURE_FORMATS = 34466u;

		public static uint GL_NUM_COMPRESSED_TEXTURE_FORMATS_ARB = 34466u;

		public static uint GL_NUM_EXTENSIONS = 33309u;

		public static uint GL_OBJECT_ACTIVE_ATTRIBUTE_MAX_LENGTH_ARB = 35722u;

		public static uint GL_OBJECT_ACTIVE_ATTRIBUTES_ARB = 35721u;

		public static uint GL_OBJECT_ACTIVE_UNIFORM_MAX_LENGTH_ARB = 35719u;

		public static uint GL_OBJECT_ACTIVE_UNIFORMS_ARB = 35718u;

		public static uint GL_OBJECT_ATTACHED_OBJECTS_ARB = 35717u;

		public static uint GL_OBJECT_COMPILE_STATUS_ARB = 35713u;

		public static uint GL_OBJECT_DELETE_STATUS_ARB = 35712u;

		public static uint GL_OBJECT_INFO_LOG_LENGTH_ARB = 35716u;

		public static uint GL_OBJECT_LINEAR = 9217u;

		public static uint GL_OBJECT_LINK_STATUS_ARB = 35714u;

		public static uint GL_OBJECT_PLANE = 9473u;

		public static uint GL_OBJECT_SHADER_SOURCE_LENGTH_ARB = 35720u;

		public static uint GL_OBJECT_SUBTYPE_ARB = 35663u;

		public static uint GL_OBJECT_TYPE_ARB = 35662u;

		public static uint GL_OBJECT_VALIDATE_STATUS_ARB = 35715u;

		/// <summary>
		/// GL_ONE is 1 as a blend factor; the same number is GL_TRUE and GL_LINES.
		/// </summary>
		public static uint GL_ONE = 1u;

		public static uint GL_ONE_MINUS_CONSTANT_ALPHA_EXT = 32772u;

		public static uint GL_ONE_MINUS_CONSTANT_COLOR_EXT = 32770u;

		public static uint GL_ONE_MINUS_DST_ALPHA = 773u;

		public static uint GL_ONE_MINUS_DST_COLOR = 775u;

		public static uint GL_ONE_MINUS_SRC_ALPHA = 771u;

		public static uint GL_ONE_MINUS_SRC_COLOR = 769u;

		public static uint GL_OPERAND0_ALPHA_ARB = 34200u;

		public static uint GL_OPERAND0_RGB_ARB = 34192u;

		public static uint GL_OPERAND1_ALPHA_ARB = 34201u;

		public static uint GL_OPERAND1_RGB_ARB = 34193u;

		public static uint GL_OPERAND2_ALPHA_ARB = 34202u;

		public static uint GL_OPERAND2_RGB_ARB = 34194u;

		public static uint GL_OR = 5383u;

		public static uint GL_OR_INVERTED = 5389u;

		public static uint GL_OR_REVERSE = 5387u;

		public static uint GL_ORDER = 2561u;

		public static uint GL_OUT_OF_MEMORY = 1285u;

		/// <summary>
		/// Row alignment for data read back by GetTexImage, default 4. For a 3x2 RGB byte image
		/// each 9-byte row is padded to 12, so rows start 12 bytes apart and a 24-byte buffer
		/// covers both rows.
		/// </summary>
		public static uint GL_PACK_ALIGNMENT = 3333u;

		public static uint GL_PACK_IMAGE_HEIGHT = 32876u;

		public static uint GL_PACK_LSB_FIRST = 3329u;

		public static uint GL_PACK_ROW_LENGTH = 3330u;

		public static uint GL_PACK_SKIP_IMAGES = 32875u;

		public static uint GL_PACK_SKIP_PIXELS = 3332u;

		public static uint GL_PACK_SKIP_ROWS = 3331u;

		/// <summary>
		/// Pixel store names come in pairs where each unpack name equals its pack name minus 16:
		/// GL_PACK_SWAP_BYTES 3328 pairs with GL_UNPACK_SWAP_BYTES 3312, and GL_PACK_ALIGNMENT 3333
		/// with GL_UNPACK_ALIGNMENT 3317.
		/// </summary>
		public static uint GL_PACK_SWAP_BYTES = 3328u;

		public static uint GL_PASS_THROUGH_TOKEN = 1792u;

		public static uint GL_PERSPECTIVE_CORRECTION_HINT = 3152u;

		public static uint GL_PHONG_HINT_WIN = 33003u;

		public static uint GL_PHONG_WIN = 33002u;

		/// <summary>
		/// Pixel maps run from GL_PIXEL_MAP_I_TO_I (3184) to GL_PIXEL_MAP_A_TO_A (3193), and each
		/// map's size query is its value plus 64: A_TO_A 3193 becomes A_TO_A_SIZE 3257.
		/// </summary>
		public static uint GL_PIXEL_MAP_A_TO_A = 3193u;

		public static uint GL_PIXEL_MAP_A_TO_A_SIZE = 3257u;

		public static uint GL_PIXEL_MAP_B_TO_B = 3192u;

		public static uint GL_PIXEL_MAP_B_TO_B_SIZE = 3256u;

		public static uint GL_PIXEL_MAP_G_TO_G = 3191u;

		public static uint GL_PIXEL_MAP_G_TO_G_SIZE = 3255u;

		public static uint GL_PIXEL_MAP_I_TO_A = 3189u;

		public static uint GL_PIXEL_MAP_I_TO_A_SIZE = 3253u;

		public static uint GL_PIXEL_MAP_I_TO_B = 3188u;

		public static uint GL_PIXEL_MAP_I_TO_B_SIZE = 3252u;

		public static uint GL_PIXEL_MAP_I_TO_G = 3187u;

		public static uint GL_PIXEL_MAP_I_TO_G_SIZE = 3251u;

		public static uint GL_PIXEL_MAP_I_TO_I = 3184u;

		public static uint GL_PIXEL_MAP_I_TO_I_SIZE = 3248u;

		public static uint GL_PIXEL_MAP_I_TO_R = 3186u;

		public static uint GL_PIXEL_MAP_I_TO_R_SIZE = 3250u;

		public static uint GL_PIXEL_MAP_R_TO_R = 3190u;

		public static uint GL_PIXEL_MAP_R_TO_R_SIZE = 3254u;

		public static uint GL_PIXEL_MAP_S_TO_S = 3185u;

		public static uint GL_PIXEL_MAP_S_TO_S_SIZE = 3249u;

		public static uint GL_PIXEL_MODE_BIT = 32u;

		/// <summary>
		/// While a buffer is bound to this target, the pointer given to GetTexImage is taken as a
		/// byte offset into that buffer rather than client memory, so passing zero writes from the
		/// buffer's start.
		/// </summary>
		public static uint GL_PIXEL_PACK_BUFFER = 35051u;

		public static uint GL_PIXEL_PACK_BUFFER_ARB = 35051u;

		public static uint GL_PIXEL_PACK_BUFFER_BINDING = 35053u;

		public static uint GL_PIXEL_PACK_BUFFER_BINDING_ARB = 35053u;

		public static uint GL_PIXEL_UNPACK_BUFFER = 35052u;

		public static uint GL_PIXEL_UNPACK_BUFFER_ARB = 35052u;

		public static uint GL_PIXEL_UNPACK_BUFFER_BINDING = 35055u;

		public static uint GL_PIXEL_UNPACK_BUFFER_BINDING_ARB = 35055u;

		public static uint GL_POINT = 6912u;

		public static uint GL_POINT_BIT = 2u;

		public static uint GL_POINT_DISTANCE_ATTENUATION_ARB = 33065u;

		public static uint GL_POINT_FADE_THRESHOLD_SIZE = 33064u;

		public static uint GL_POINT_FADE_THRESHOLD_SIZE_ARB = 33064u;

		public static uint GL_POINT_SIZE = 2833u;

		public static uint GL_POINT_SIZE_GRANULARITY = 2835u;

		public static uint GL_POINT_SIZE_MAX_ARB = 33063u;

		public static uint GL_POINT_SIZE_MIN_ARB = 33062u;

		public static uint GL_POINT_SIZE_RANGE = 2834u;

		public static uint GL_POINT_SMOOTH = 2832u;

		public static uint GL_POINT_SMOOTH_HINT = 3153u;

		public static uint GL_POINT_SPRITE_ARB = 34913u;

		public static uint GL_POINT_SPRITE_COORD_ORIGIN = 36000u;

		public static uint GL_POINT_TOKEN = 1793u;

		/// <summary>
		/// Primitive modes for Begin run 0 to 13: POINTS, LINES, LINE_LOOP, LINE_STRIP, TRIANGLES,
		/// TRIANGLE_STRIP, TRIANGLE_FAN, QUADS, QUAD_STRIP, POLYGON, then four adjacency modes from
		/// 10. Begin(GL_TRIANGLES) with 7 vertices draws two triangles and ignores the seventh
		/// vertex.
		/// </summary>
		public static uint GL_POINTS = 0u;

		public static uint GL_POLYGON = 9u;

		public static uint GL_POLYGON_BIT = 8u;

		public static uint GL_POLYGON_MODE = 2880u;

		public static uint GL_POLYGON_OFFSET_FACTOR = 32824u;

		/// <summary>
		/// GL_POLYGON_OFFSET_FILL (32823) enables depth offset for filled polygons; the line and
		/// point versions are 10754 and 10753, and the factor and units queries are 32824 and
		/// 10752.
		/// </summary>
		public static uint GL_POLYGON_OFFSET_FILL = 32823u;

		public static uint GL_POLYGON_OFFSET_LINE = 10754u;

		public static uint GL_POLYGON_OFFSET_POINT = 10753u;

		public static uint GL_POLYGON_OFFSET_UNITS = 10752u;

		public static uint GL_POLYGON_SMOOTH = 2881u;

		public static uint GL_POLYGON_SMOOTH_HINT = 3155u;

		public static uint GL_POLYGON_STIPPLE = 2882u;

		public static uint GL_POLYGON_STIPPLE_BIT = 16u;

		public static uint GL_POLYGON_TOKEN = 1795u;

		public static uint GL_POSITION = 4611u;

		public static uint GL_POST_COLOR_MATRIX_ALPHA_BIAS_SGI = 32955u;

		public static uint GL_POST_COLOR_MATRIX_ALPHA_SCALE_SGI = 32951u;

		public static uint GL_POST_COLOR_MATRIX_BLUE_BIAS_SGI = 32954u;

		public static uint GL_POST_COLOR_MATRIX_BLUE_SCALE_SGI = 32950u;

		public static uint GL_POST_COLOR_MATRIX_COLOR_TABLE_SGI = 32978u;

		public static uint GL_POST_COLOR_MATRIX_GREEN_BIAS_SGI = 32953u;

		public static uint GL_POST_COLOR_MATRIX_GREEN_SCALE_SGI = 32949u;

		public static uint GL_POST_COLOR_MATRIX_RED_BIAS_SGI = 32952u;

		public static uint GL_POST_COLOR_MATRIX_RED_SCALE_SGI = 32948u;

		public static uint GL_POST_CONVOLUTION_COLOR_TABLE_SGI = 32977u;

		public static uint GL_PREVIOUS_ARB = 34168u;

		public static uint GL_PRIMARY_COLOR_ARB = 34167u;

		public static uint GL_PRIMITIVE_RESTART = 36765u;

		public static uint GL_PRIMITIVE_RESTART_INDEX = 36766u;

		public static uint GL_PRIMITIVES_GENERATED = 35975u;

		public static uint GL_PRIMITIVES_GENERATED_EXT = 35975u;

		public static uint GL_PROGRAM_ADDRESS_REGISTERS_ARB = 34992u;

		public static uint GL_PROGRAM_ATTRIBS_ARB = 34988u;

		public static uint GL_PROGRAM_BINDING_ARB = 34423u;

		public static uint GL_PROGRAM_ERROR_POSITION_ARB = 34379u;

		public static uint GL_PROGRAM_ERROR_STRING_ARB = 34932u;

		public static uint GL_PROGRAM_FORMAT_ARB = 34934u;

		public static uint GL_PROGRAM_FORMAT_ASCII_ARB = 34933u;

		public static uint GL_PROGRAM_INSTRUCTIONS_ARB = 34976u;

		public static uint GL_PROGRAM_LENGTH_ARB = 34343u;

		public static uint GL_PROGRAM_NATIVE_ADDRESS_REGISTERS_ARB = 34994u;

		public static uint GL_PROGRAM_NATIVE_ATTRIBS_ARB = 34990u;

		public static uint GL_PROGRAM_NATIVE_INSTRUCTIONS_ARB = 34978u;

		public static uint GL_PROGRAM_NATIVE_PARAMETERS_ARB = 34986u;

		public static uint GL_PROGRAM_NATIVE_TEMPORARIES_ARB = 34982u;

		public static uint GL_PROGRAM_OBJECT_ARB = 35648u;

		public static uint GL_PROGRAM_PARAMETERS_ARB = 34984u;

		public static uint GL_PROGRAM_POINT_SIZE = 34370u;

		public static uint GL_PROGRAM_STRING_ARB = 34344u;

		public static uint GL_PROGRAM_TEMPORARIES_ARB = 34980u;

		public static uint GL_PROGRAM_UNDER_NATIVE_LIMITS_ARB = 34998u;

		public static uint GL_PROJECTION = 5889u;

		public static uint GL_PROJECTION_MATRIX = 2983u;

		public static uint GL_PROJECTION_STACK_DEPTH = 2980u;

		public static uint GL_PROXY_COLOR_TABLE_SGI = 32979u;

		public static uint GL_PROXY_HISTOGRAM_EXT = 32805u;

		public static uint GL_PROXY_POST_COLOR_MATRIX_COLOR_TABLE_SGI = 32981u;

		public static uint GL_PROXY_POST_CONVOLUTION_COLOR_TABLE_SGI = 32980u;

		/// <summary>
		/// Proxy targets let a texture size be checked without allocating storage; after the proxy
		/// call, GL_TEXTURE_WIDTH reads 0 if the size is not supported.
		/// </summary>
		public static uint GL_PROXY_TEXTURE_1D = 32867u;

		public static uint GL_PROXY_TEXTURE_1D_ARRAY = 35865u;

		public static uint GL_PROXY_TEXTURE_2D = 32868u;

		public static uint GL_PROXY_TEXTURE_2D_ARRAY = 35867u;

		public static uint GL_PROXY_TEXTURE_3D = 32880u;

		public static uint GL_PROXY_TEXTURE_CUBE_MAP = 34075u;

		public static uint GL_PROXY_TEXTURE_CUBE_MAP_ARRAY = 36875u;

		public static uint GL_PROXY_TEXTURE_CUBE_MAP_EXT = 34075u;

		public static uint GL_PROXY_TEXTURE_RECTANGLE = 34039u;

		public static uint GL_PROXY_TEXTURE_RECTANGLE_ARB = 34039u;

		/// <summary>
		/// Texture-generation coordinates: GL_S (8192), GL_T (8193), GL_R (8194) and GL_Q (8195).
		/// </summary>
		public static uint GL_Q = 8195u;

		public static uint GL_QUAD_STRIP = 8u;

		public static uint GL_QUADRATIC_ATTENUATION = 4617u;

		/// <summary>
		/// GL_QUADS is 7, so Begin(GL_QUADS) followed by 8 Vertex calls and End gives two quads.
		/// </summary>
		public static uint GL_QUADS = 7u;

		public static uint GL_QUERY_BY_REGION_NO_WAIT = 36374u;

		public static uint GL_QUERY_BY_REGION_WAIT = 36373u;

		public static uint GL_QUERY_COUNTER_BITS = 34916u;

		public static uint GL_QUERY_COUNTER_BITS_ARB = 34916u;

		public static uint GL_QUERY_NO_WAIT = 36372u;

		public static uint GL_QUERY_RESULT = 34918u;

		public static uint GL_QUERY_RESULT_ARB = 34918u;

		public static uint GL_QUERY_RESULT_AVAILABLE = 34919u;

		public static uint GL_QUERY_RESULT_AVAILABLE_ARB = 34919u;

		/// <summary>
		/// Conditional-render modes run from GL_QUERY_WAIT (36371) to GL_QUERY_BY_REGION_NO_WAIT
		/// (36374).
		/// </summary>
		public static uint GL_QUERY_WAIT = 36371u;

		public static uint GL_R = 8194u;

		public static uint GL_R11F_G11F_B10F = 35898u;

		public static uint GL_R16_SNORM = 36760u;

		public static uint GL_R3_G3_B2 = 10768u;

		public static uint GL_R8_SNORM = 36756u;

		public static uint GL_RASTERIZER_DISCARD = 35977u;

		public static uint GL_RASTERIZER_DISCARD_EXT = 35977u;

		public static uint GL_READ_BUFFER = 3074u;

		/// <summary>
		/// Map access values: GL_READ_ONLY (35000), GL_WRITE_ONLY (35001) and GL_READ_WRITE
		/// (35002), reported back through GL_BUFFER_ACCESS (35003).
		/// </summary>
		public static uint GL_READ_ONLY = 35000u;

		public static uint GL_READ_ONLY_ARB = 35000u;

		public static uint GL_READ_WRITE = 35002u;

		public static uint GL_READ_WRITE_ARB = 35002u;

		public static uint GL_RED = 6403u;

		public static uint GL_RED_BIAS = 3349u;

		public static uint GL_RED_BITS = 3410u;

		public static uint GL_RED_INTEGER = 36244u;

		public static uint GL_RED_SCALE = 3348u;

		public static uint GL_RED_SNORM = 36752u;

		public static uint GL_REFLECTION_MAP_EXT = 34066u;

		public static uint GL_RENDER = 7168u;

		public static uint GL_RENDER_MODE = 3136u;

		public static uint GL_RENDERBUFFER_ALPHA_SIZE_EXT = 36179u;

		public static uint GL_RENDERBUFFER_BINDING_EXT = 36007u;

		public static uint GL_RENDERBUFFER_BLUE_SIZE_EXT = 36178u;

		public static uint GL_RENDERBUFFER_DEPTH_SIZE_EXT = 36180u;

		public static uint GL_RENDERBUFFER_EXT = 36161u;

		public static uint GL_RENDERBUFFER_GREEN_SIZE_EXT = 36177u;

		public static uint GL_RENDERBUFFER_HEIGHT_EXT = 36163u;

		public static uint GL_RENDERBUFFER_INTERNAL_FORMAT_EXT = 36164u;

		public static uint GL_RENDERBUFFER_RED_SIZE_EXT = 36176u;

		public static uint GL_RENDERBUFFER_SAMPLES_EXT = 36011u;

		public static uint GL_RENDERBUFFER_STENCIL_SIZE_EXT = 36181u;

		public static uint GL_RENDERBUFFER_WIDTH_EXT = 36162u;

		public static uint GL_RENDERER = 7937u;

		/// <summary>
		/// The default wrap mode: a coordinate of 1.25 samples the same texel as 0.25, because only
		/// the fractional part is used.
		/// </summary>
		public static uint GL_REPEAT = 10497u;

		public static uint GL_REPLACE = 7681u;

		public static uint GL_RESCALE_NORMAL_EXT = 32826u;

		public static uint GL_RETURN = 258u;

		public static uint GL_RG_SNORM = 36753u;

		public static uint GL_RG16_SNORM = 36761u;

		public static uint GL_RG8_SNORM = 36757u;

		public static uint GL_RGB = 6407u;

		public static uint GL_RGB_INTEGER = 36248u;

		public static uint GL_RGB_SCALE_ARB = 34163u;

		public static uint GL_RGB_SNORM = 36754u;

		public static uint GL_RGB10 = 32850u;

		public static uint GL_RGB10_A2 = 32857u;

		public static uint GL_RGB12 = 32851u;

		public static uint GL_RGB16 = 32852u;

		public static uint GL_RGB16_SNORM = 36762u;

		public static uint GL_RGB16F = 34843u;

		public static uint GL_RGB16F_ARB = 34843u;

		/// <summary>
		/// Integer texture formats must be read with the *_INTEGER pixel formats such as
		/// GL_RGBA_INTEGER (36249) instead of the plain ones.
		/// </summary>
		public static uint GL_RGB16I = 36233u;

		public static uint GL_RGB16UI = 36215u;

		public static uint GL_RGB32F = 34837u;

		public static uint GL_RGB32F_ARB = 34837u;

		public static uint GL_RGB32I = 36227u;

		public static uint GL_RGB32UI = 36209u;

		public static uint GL_RGB4 = 32847u;

		public static uint GL_RGB5 = 32848u;

		public static uint GL_RGB5_A1 = 32855u;

		public static uint GL_RGB8 = 32849u;

		public static uint GL_RGB8_SNORM = 36758u;

		public static uint GL_RGB8I = 36239u;

		public static uint GL_RGB8UI = 36221u;

		public static uint GL_RGB9_E5 = 35901u;

		/// <summary>
		/// GetTexImage(GL_TEXTURE_2D, 0, GL_RGBA, GL_UNSIGNED_BYTE, p) on a 64x64 level writes 64 *
		/// 64 * 4 = 16384 bytes; level 1 of the same texture is 32x32 and needs 4096.
		/// </summary>
		public static uint GL_RGBA = 6408u;

		public static uint GL_RGBA_INTEGER = 36249u;

		public static uint GL_RGBA_MODE = 3121u;

		public static uint GL_RGBA_SNORM = 36755u;

		public static uint GL_RGBA12 = 32858u;

		public static uint GL_RGBA16 = 32859u;

		public static uint GL_RGBA16_SNORM = 36763u;

		public static uint GL_RGBA16F = 34842u;

		public static uint GL_RGBA16F_ARB = 34842u;

		public static uint GL_RGBA16I = 36232u;

		public static uint GL_RGBA16UI = 36214u;

		public static uint GL_RGBA2 = 32853u;

		public static uint GL_RGBA32F = 34836u;

		public static uint GL_RGBA32F_ARB = 34836u;

		public static uint GL_RGBA32I = 36226u;

		public static uint GL_RGBA32UI = 36208u;

		public static uint GL_RGBA4 = 32854u;

		public static uint GL_RGBA8 = 32856u;

		public static uint GL_RGBA8_SNORM = 36759u;

		public static uint GL_RGBA8I = 36238u;

		public static uint GL_RGBA8UI = 36220u;

		public static uint GL_RIGHT = 1031u;

		public static uint GL_S = 8192u;

		public static uint GL_SAMPLE_ALPHA_TO_COVERAGE = 32926u;

		public static uint GL_SAMPLE_ALPHA_TO_COVERAGE_ARB = 32926u;

		public static uint GL_SAMPLE_ALPHA_TO_ONE = 32927u;

		public static uint GL_SAMPLE_ALPHA_TO_ONE_ARB = 32927u;

		public static uint GL_SAMPLE_BUFFERS = 32936u;

		public static uint GL_SAMPLE_BUFFERS_ARB = 32936u;

		public static uint GL_SAMPLE_COVERAGE = 32928u;

		public static uint GL_SAMPLE_COVERAGE_ARB = 32928u;

		public static uint GL_SAMPLE_COVERAGE_INVERT = 32939u;

		public static uint GL_SAMPLE_COVERAGE_INVERT_ARB = 32939u;

		public static uint GL_SAMPLE_COVERAGE_VALUE = 32938u;

		public static uint GL_SAMPLE_COVERAGE_VALUE_ARB = 32938u;

		public static uint GL_SAMPLE_SHADING = 35894u;

		public static uint GL_SAMPLER_1D = 35677u;

		public static uint GL_SAMPLER_1D_ARB = 35677u;

		public static uint GL_SAMPLER_1D_ARRAY = 36288u;

		public static uint GL_SAMPLER_1D_ARRAY_SHADOW = 36291u;

		public static uint GL_SAMPLER_1D_SHADOW = 35681u;

		public static uint GL_SAMPLER_1D_SHADOW_ARB = 35681u;

		public static uint GL_SAMPLER_2D = 35678u;

		public static uint GL_SAMPLER_2D_ARB = 35678u;

		public static uint GL_SAMPLER_2D_ARRAY = 36289u;

		public static uint GL_SAMPLER_2D_ARRAY_SHADOW = 36292u;

		public static uint GL_SAMPLER_2D_RECT = 35683u;

		public static uint GL_SAMPLER_2D_RECT_ARB = 35683u;

		public static uint GL_SAMPLER_2D_RECT_SHADOW = 35684u;

		public static uint GL_SAMPLER_2D_RECT_SHADOW_ARB = 35684u;

		public static uint GL_SAMPLER_2D_SHADOW = 35682u;

		public static uint GL_SAMPLER_2D_SHADOW_ARB = 35682u;

		public static uint GL_SAMPLER_3D = 35679u;

		public static uint GL_SAMPLER_3D_ARB = 35679u;

		public static uint GL_SAMPLER_BUFFER = 36290u;

		public static uint GL_SAMPLER_CUBE = 35680u;

		public static uint GL_SAMPLER_CUBE_ARB = 35680u;

		public static uint GL_SAMPLER_CUBE_MAP_ARRAY = 36876u;

		public static uint GL_SAMPLER_CUBE_MAP_ARRAY_SHADOW = 36877u;

		public static uint GL_SAMPLER_CUBE_SHADOW = 36293u;

		public static uint GL_SAMPLES = 32937u;

		public static uint GL_SAMPLES_ARB = 32937u;

		public static uint GL_SAMPLES_PASSED = 35092u;

		public static uint GL_SAMPLES_PASSED_ARB = 35092u;

		/// <summary>
		/// Bit 19, the highest bit in GL_ALL_ATTRIB_BITS: 524288 = 2^19.
		/// </summary>
		public static uint GL_SCISSOR_BIT = 524288u;

		public static uint GL_SCISSOR_BOX = 3088u;

		/// <summary>
		/// A capability for Enable; while on, drawing and clearing are limited to the box reported
		/// by GL_SCISSOR_BOX (3088).
		/// </summary>
		public static uint GL_SCISSOR_TEST = 3089u;

		public static uint GL_SECONDARY_COLOR_ARRAY_BUFFER_BINDING_ARB = 34972u;

		public static uint GL_SECONDARY_COLOR_ARRAY_EXT = 33886u;

		public static uint GL_SECONDARY_COLOR_ARRAY_POINTER_EXT = 33885u;

		public static uint GL_SECONDARY_COLOR_ARRAY_SIZE_EXT = 33882u;

		public static uint GL_SECONDARY_COLOR_ARRAY_STRIDE_EXT = 33884u;

		public static uint GL_SECONDARY_COLOR_ARRAY_TYPE_EXT = 33883u;

		public static uint GL_SELECT = 7170u;

		public static uint GL_SELECTION_BUFFER_POINTER = 3571u;

		public static uint GL_SELECTION_BUFFER_SIZE = 3572u;

		public static uint GL_SEPARATE_ATTRIBS = 35981u;

		public static uint GL_SEPARATE_ATTRIBS_EXT = 35981u;

		public static uint GL_SEPARATE_SPECULAR_COLOR_EXT = 33274u;

		public static uint GL_SET = 5391u;

		public static uint GL_SHADE_MODEL = 2900u;

		public static uint GL_SHADER_OBJECT_ARB = 35656u;

		public static uint GL_SHADER_SOURCE_LENGTH = 35720u;

		public static uint GL_SHADER_TYPE = 35663u;

		public static uint GL_SHADING_LANGUAGE_VERSION = 35724u;

		/// <summary>
		/// Material names 5632 to 5635: GL_EMISSION, GL_SHININESS, GL_AMBIENT_AND_DIFFUSE and
		/// GL_COLOR_INDEXES.
		/// </summary>
		public static uint GL_SHININESS = 5633u;

		public static uint GL_SHORT = 5122u;

		public static uint GL_SIGNED_NORMALIZED = 36764u;

		public static uint GL_SINGLE_COLOR_EXT = 33273u;

		public static uint GL_SLUMINANCE_ALPHA_EXT = 35908u;

		public static uint GL_SLUMINANCE_EXT = 35910u;

		public static uint GL_SLUMINANCE8_ALPHA8_EXT = 35909u;

		public static uint GL_SLUMINANCE8_EXT = 35911u;

		public static uint GL_SMOOTH = 7425u;

		/// <summary>
		/// Repeats the value of GL_LINE_WIDTH_GRANULARITY (2851); the smooth point queries likewise
		/// repeat 2834 and 2835.
		/// </summary>
		public static uint GL_SMOOTH_LINE_WIDTH_GRANULARITY = 2851u;

		public static uint GL_SMOOTH_LINE_WIDTH_RANGE = 2850u;

		public static uint GL_SMOOTH_POINT_SIZE_GRANULARITY = 2835u;

		public static uint GL_SMOOTH_POINT_SIZE_RANGE = 2834u;

		public static uint GL_SOURCE0_ALPHA_ARB = 34184u;

		public static uint GL_SOURCE0_RGB_ARB = 34176u;

		public static uint GL_SOURCE1_ALPHA_ARB = 34185u;

		public static uint GL_SOURCE1_RGB_ARB = 34177u;

		public static uint GL_SOURCE2_ALPHA_ARB = 34186u;

		public static uint GL_SOURCE2_RGB_ARB = 34178u;

		public static uint GL_SPECULAR = 4610u;

		public static uint GL_SPHERE_MAP = 9218u;

		public static uint GL_SPOT_CUTOFF = 4614u;

		public static uint GL_SPOT_DIRECTION = 4612u;

		public static uint GL_SPOT_EXPONENT = 4613u;

		/// <summary>
		/// With GL_SRC_ALPHA for the source and GL_ONE_MINUS_SRC_ALPHA (771) for the destination,
		/// output = src * a + dst * (1 - a); a red source of 1.0 at alpha 0.25 over black gives
		/// 0.25.
		/// </summary>
		public static uint GL_SRC_ALPHA = 770u;

		public static uint GL_SRC_ALPHA_SATURATE = 776u;

		public static uint GL_SRC_COLOR = 768u;

		public static uint GL_SRGB = 35904u;

		public static uint GL_SRGB_ALPHA = 35906u;

		public static uint GL_SRGB_ALPHA_EXT = 35906u;

		public static uint GL_SRGB_EXT = 35904u;

		public static uint GL_SRGB8 = 35905u;

		public static uint GL_SRGB8_ALPHA8 = 35907u;

		public static uint GL_SRGB8_ALPHA8_EXT = 35907u;

		public static uint GL_SRGB8_EXT = 35905u;

		/// <summary>
		/// PopMatrix on a stack holding only one matrix records GL_STACK_UNDERFLOW (1284) and
		/// leaves it unchanged; every PushMatrix therefore needs exactly one later PopMatrix.
		/// </summary>
		public static uint GL_STACK_OVERFLOW = 1283u;

		public static uint GL_STACK_UNDERFLOW = 1284u;

		public static uint GL_STATIC_COPY = 35046u;

		public static uint GL_STATIC_COPY_ARB = 35046u;

		public static uint GL_STATIC_DRAW = 35044u;

		public static uint GL_STATIC_DRAW_ARB = 35044u;

		public static uint GL_STATIC_READ = 35045u;

		public static uint GL_STATIC_READ_ARB = 35045u;

		public static uint GL_STENCIL = 6146u;

		public static uint GL_STENCIL_ATTACHMENT_EXT = 36128u;

		public static uint GL_STENCIL_BACK_FAIL = 34817u;

		public static uint GL_STENCIL_BACK_FUNC = 34816u;

		public static uint GL_STENCIL_BACK_PASS_DEPTH_FAIL = 34818u;

		public static uint GL_STENCIL_BACK_PASS_DEPTH_PASS = 34819u;

		public static uint GL_STENCIL_BACK_REF = 36003u;

		public static uint GL_STENCIL_BACK_VALUE_MASK = 36004u;

		public static uint GL_STENCIL_BACK_WRITEMASK = 36005u;

		public static uint GL_STENCIL_BITS = 3415u;

		public static uint GL_STENCIL_BUFFER = 33316u;

		/// <summary>
		/// Clear-mask bit 10; clearing stencil writes the value in GL_STENCIL_CLEAR_VALUE (2961).
		/// </summary>
		public static uint GL_STENCIL_BUFFER_BIT = 1024u;

		public static uint GL_STENCIL_CLEAR_VALUE = 2961u;

		public static uint GL_STENCIL_FAIL = 2964u;

		public static uint GL_STENCIL_FUNC = 2962u;

		public static uint GL_STENCIL_INDEX = 6401u;

		public static uint GL_STENCIL_INDEX1_EXT = 36166u;

		public static uint GL_STENCIL_INDEX16_EXT = 36169u;

		public static uint GL_STENCIL_INDEX4_EXT = 36167u;

		public static uint GL_STENCIL_INDEX8_EXT = 36168u;

		public static uint GL_STENCIL_PASS_DEPTH_FAIL = 2965u;

		public static uint GL_STENCIL_PASS_DEPTH_PASS = 2966u;

		public static uint GL_STENCIL_REF = 2967u;

		/// <summary>
		/// A capability for Enable; the stencil function and reference are read back through 2962
		/// and 2967, and the operations through 2964 to 2966.
		/// </summary>
		public static uint GL_STENCIL_TEST = 2960u;

		public static uint GL_STENCIL_TEST_TWO_SIDE_EXT = 35088u;

		public static uint GL_STENCIL_VALUE_MASK = 2963u;

		public static uint GL_STENCIL_WRITEMASK = 2968u;

		public static uint GL_STEREO = 3123u;

		public static uint GL_STREAM_COPY = 35042u;

		public static uint GL_STREAM_COPY_ARB = 35042u;

		public static uint GL_STREAM_DRAW = 35040u;

		public static uint GL_STREAM_DRAW_ARB = 35040u;

		public static uint GL_STREAM_READ = 35041u;

		public static uint GL_STREAM_READ_ARB = 35041u;

		public static uint GL_SUBPIXEL_BITS = 3408u;

		public static uint GL_SUBTRACT_ARB = 34023u;

		public static uint GL_T = 8193u;

		public static uint GL_T2F_C3F_V3F = 10794u;

		public static uint GL_T2F_C4F_N3F_V3F = 10796u;

		public static uint GL_T2F_C4UB_V3F = 10793u;

		public static uint GL_T2F_N3F_V3F = 10795u;

		public static uint GL_T2F_V3F = 10791u;

		public static uint GL_T4F_C4F_N3F_V4F = 10797u;

		public static uint GL_T4F_V4F = 10792u;

		public static uint GL_TABLE_TOO_LARGE_EXT = 32817u;

		public static uint GL_TEXTURE = 5890u;

		/// <summary>
		/// Texture targets for BindTexture: GL_TEXTURE_1D (3552) and GL_TEXTURE_2D (3553) sit apart
		/// from GL_TEXTURE_3D (32879) and the array, cube and rectangle targets. In fixed-function
		/// drawing the target must also be passed to Enable before the bound texture is used.
		/// </summary>
		public static uint GL_TEXTURE_1D = 3552u;

		public static uint GL_TEXTURE_1D_ARRAY = 35864u;

		public static uint GL_TEXTURE_2D = 3553u;

		public static uint GL_TEXTURE_2D_ARRAY = 35866u;

		public static uint GL_TEXTURE_3D = 32879u;

		public static uint GL_TEXTURE_ALPHA_SIZE = 32863u;

		public static uint GL_TEXTURE_ALPHA_TYPE_ARB = 35859u;

		public static uint GL_TEXTURE_BASE_LEVEL = 33084u;

		public static uint GL_TEXTURE_BASE_LEVEL_SGIS = 33084u;

		public static uint GL_TEXTURE_BINDING_1D = 32872u;

		public static uint GL_TEXTURE_BINDING_1D_ARRAY = 35868u;

		/// <summary>
		/// Reports the texture name that BindTexture last bound to GL_TEXTURE_2D on the active
		/// unit, or 0 for the default texture.
		/// </summary>
		public static uint GL_TEXTURE_BINDING_2D = 32873u;

		public static uint GL_TEXTURE_BINDING_2D_ARRAY = 35869u;

		public static uint GL_TEXTURE_BINDING_3D = 32874u;

		public static uint GL_TEXTURE_BINDING_BUFFER = 35884u;

		public static uint GL_TEXTURE_BINDING_CUBE_MAP = 34068u;

		public static uint GL_TEXTURE_BINDING_CUBE_MAP_ARRAY = 36874u;

		public static uint GL_TEXTURE_BINDING_CUBE_MAP_EXT = 34068u;

		public static uint GL_TEXTURE_BINDING_RECTANGLE = 34038u;

		public static uint GL_TEXTURE_BINDING_RECTANGLE_ARB = 34038u;

		public static uint GL_TEXTURE_BIT = 262144u;

		public static uint GL_TEXTURE_BLUE_SIZE = 32862u;

		public static uint GL_TEXTURE_BLUE_TYPE_ARB = 35858u;

		public static uint GL_TEXTURE_BORDER = 4101u;

		public static uint GL_TEXTURE_BORDER_COLOR = 4100u;

		public static uint GL_TEXTURE_BUFFER = 35882u;

		public static uint GL_TEXTURE_BUFFER_DATA_STORE_BINDING = 35885u;

		public static uint GL_TEXTURE_BUFFER_FORMAT = 35886u;

		public static uint GL_TEXTURE_COMPARE_FUNC = 34893u;

		public static uint GL_TEXTURE_COMPARE_FUNC_ARB = 34893u;

		public static uint GL_TEXTURE_COMPARE_MODE = 34892u;

		public static uint GL_TEXTURE_COMPARE_MODE_ARB = 34892u;

		public static uint GL_TEXTURE_COMPRESSED = 34465u;

		public static uint GL_TEXTURE_COMPRESSED_ARB = 34465u;

		public static uint GL_TEXTURE_COMPRESSED_IMAGE_SIZE = 34464u;

		public static uint GL_TEXTURE_COMPRESSED_IMAGE_SIZE_ARB = 34464u;

		public static uint GL_TEXTURE_COMPRESSION_HINT = 34031u;

		public static uint GL_TEXTURE_COMPRESSION_HINT_ARB = 34031u;

		public static uint GL_TEXTURE_COORD_ARRAY = 32888u;

		public static uint GL_TEXTURE_COORD_ARRAY_BUFFER_BINDING_ARB = 34970u;

		public static uint GL_TEXTURE_COORD_ARRAY_COUNT_EXT = 32907u;

		public static uint GL_TEXTURE_COORD_ARRAY_EXT = 32888u;

		public static uint GL_TEXTURE_COORD_ARRAY_POINTER = 32914u;

		public static uint GL_TEXTURE_COORD_ARRAY_POINTER_EXT = 32914u;

		public static uint GL_TEXTURE_COORD_ARRAY_SIZE = 32904u;

		public static uint GL_TEXTURE_COORD_ARRAY_SIZE_EXT = 32904u;

		public static uint GL_TEXTURE_COORD_ARRAY_STRIDE = 32906u;

		public static uint GL_TEXTURE_COORD_ARRAY_STRIDE_EXT = 32906u;

		public static uint GL_TEXTURE_COORD_ARRAY_TYPE = 32905u;

		public static uint GL_TEXTURE_COORD_ARRAY_TYPE_EXT = 32905u;

		/// <summary>
		/// Cube faces run from 34069 to 34074 in the order +X, -X, +Y, -Y, +Z, -Z, so face index i
		/// maps to 34069 + i: index 3 gives GL_TEXTURE_CUBE_MAP_NEGATIVE_Y, 34072.
		/// </summary>
		public static uint GL_TEXTURE_CUBE_MAP = 34067u;

		public static uint GL_TEXTURE_CUBE_MAP_ARRAY = 36873u;

		public static uint GL_TEXTURE_CUBE_MAP_EXT = 34067u;

		public static uint GL_TEXTURE_CUBE_MAP_NEGATIVE_X = 34070u;

		public static uint GL_TEXTURE_CUBE_MAP_NEGATIVE_X_EXT = 34070u;

		public static uint GL_TEXTURE_CUBE_MAP_NEGATIVE_Y = 34072u;

		public static uint GL_TEXTURE_CUBE_MAP_NEGATIVE_Y_EXT = 34072u;

		public static uint GL_TEXTURE_CUBE_MAP_NEGATIVE_Z = 34074u;

		public static uint GL_TEXTURE_CUBE_MAP_NEGATIVE_Z_EXT = 34074u;

		public static uint GL_TEXTURE_CUBE_MAP_POSITIVE_X = 34069u;

		public static uint GL_TEXTURE_CUBE_MAP_POSITIVE_X_EXT = 34069u;

		public static uint GL_TEXTURE_CUBE_MAP_POSITIVE_Y = 34071u;

		public static uint GL_TEXTURE_CUBE_MAP_POSITIVE_Y_EXT = 34071u;

		public static uint GL_TEXTURE_CUBE_MAP_POSITIVE_Z = 34073u;

		public static uint GL_TEXTURE_CUBE_MAP_POSITIVE_Z_EXT = 34073u;

		public static uint GL_TEXTURE_DEPTH = 32881u;

		public static uint GL_TEXTURE_DEPTH_SIZE = 34890u;

		public static uint GL_TEXTURE_DEPTH_SIZE_ARB = 34890u;

		public static uint GL_TEXTURE_DEPTH_TYPE_ARB = 35862u;

		/// <summary>
		/// GL_TEXTURE_ENV (8960) is the target argument for TexEnv, while GL_TEXTURE_ENV_MODE
		/// (8704) and GL_TEXTURE_ENV_COLOR (8705) are its parameter names.
		/// </summary>
		public static uint GL_TEXTURE_ENV = 8960u;

		public static uint GL_TEXTURE_ENV_COLOR = 8705u;

		public static uint GL_TEXTURE_ENV_MODE = 8704u;

		public static uint GL_TEXTURE_FILTER_CONTROL_EXT = 34048u;

		public static uint GL_TEXTURE_GEN_MODE = 9472u;

		public static uint GL_TEXTURE_GEN_Q = 3171u;

		public static uint GL_TEXTURE_GEN_R = 3170u;

		public static uint GL_TEXTURE_GEN_S = 3168u;

		public static uint GL_TEXTURE_GEN_T = 3169u;

		public static uint GL_TEXTURE_GREEN_SIZE = 32861u;

		public static uint GL_TEXTURE_GREEN_TYPE_ARB = 35857u;

		/// <summary>
		/// Level queries GL_TEXTURE_WIDTH (4096) and GL_TEXTURE_HEIGHT (4097) give the sizes needed
		/// to size a GetTexImage buffer. 4096 is also GL_TRANSFORM_BIT, a different parameter.
		/// </summary>
		public static uint GL_TEXTURE_HEIGHT = 4097u;

		public static uint GL_TEXTURE_INTENSITY_SIZE = 32865u;

		public static uint GL_TEXTURE_INTENSITY_TYPE_ARB = 35861u;

		public static uint GL_TEXTURE_INTERNAL_FORMAT = 4099u;

		public static uint GL_TEXTURE_LOD_BIAS = 34049u;

		public static uint GL_TEXTURE_LOD_BIAS_EXT = 34049u;

		public static uint GL_TEXTURE_LUMINANCE_SIZE = 32864u;

		public static uint GL_TEXTURE_LUMINANCE_TYPE_ARB = 35860u;

		/// <summary>
		/// Filter and wrap names are consecutive: MAG_FILTER 10240, MIN_FILTER 10241, WRAP_S 10242,
		/// WRAP_T 10243. The default minifying filter uses mipmaps, so a texture with only level 0
		/// samples as incomplete until TexParameter sets GL_NEAREST or GL_LINEAR.
		/// </summary>
		public static uint GL_TEXTURE_MAG_FILTER = 10240u;

		public static uint GL_TEXTURE_MATRIX = 2984u;

		/// <summary>
		/// Limits which mipmap levels count; setting it to 0 lets a texture with only a base level
		/// be complete under a mipmap filter.
		/// </summary>
		public static uint GL_TEXTURE_MAX_LEVEL = 33085u;

		public static uint GL_TEXTURE_MAX_LEVEL_SGIS = 33085u;

		public static uint GL_TEXTURE_MAX_LOD = 33083u;

		public static uint GL_TEXTURE_MAX_LOD_SGIS = 33083u;

		public static uint GL_TEXTURE_MIN_FILTER = 10241u;

		public static uint GL_TEXTURE_MIN_LOD = 33082u;

		public static uint GL_TEXTURE_MIN_LOD_SGIS = 33082u;

		public static uint GL_TEXTURE_PRIORITY = 32870u;

		public static uint GL_TEXTURE_RECTANGLE = 34037u;

		public static uint GL_TEXTURE_RECTANGLE_ARB = 34037u;

		public static uint GL_TEXTURE_RED_SIZE = 32860u;

		public static uint GL_TEXTURE_RED_TYPE_ARB = 35856u;

		public static uint GL_TEXTURE_RESIDENT = 32871u;

		public static uint GL_TEXTURE_SHARED_SIZE = 35903u;

		public static uint GL_TEXTURE_STACK_DEPTH = 2981u;

		public static uint GL_TEXTURE_WIDTH = 4096u;

		public static uint GL_TEXTURE_WRAP_R = 32882u;

		public static uint GL_TEXTURE_WRAP_S = 10242u;

		public static uint GL_TEXTURE_WRAP_T = 10243u;

		/// <summary>
		/// Texture unit i is 33984 + i for i from 0 to 31, so GL_TEXTURE5 is 33989; each suffixed
		/// alias holds the same number.
		/// </summary>
		public static uint GL_TEXTURE0 = 33984u;

		public static uint GL_TEXTURE0_ARB = 33984u;

		public static uint GL_TEXTURE1 = 33985u;

		public static uint GL_TEXTURE1_ARB = 33985u;

		public static uint GL_TEXTURE10 = 33994u;

		public static uint GL_TEXTURE10_ARB = 33994u;

		public static uint GL_TEXTURE11 = 33995u;

		public static uint GL_TEXTURE11_ARB = 33995u;

		public static uint GL_TEXTURE12 = 33996u;

		public static uint GL_TEXTURE12_ARB = 33996u;

		public static uint GL_TEXTURE13 = 33997u;

		public static uint GL_TEXTURE13_ARB = 33997u;

		public static uint GL_TEXTURE14 = 33998u;

		public static uint GL_TEXTURE14_ARB = 33998u;

		public static uint GL_TEXTURE15 = 33999u;

		public static uint GL_TEXTURE15_ARB = 33999u;

		public static uint GL_TEXTURE16 = 34000u;

		public static uint GL_TEXTURE16_ARB = 34000u;

		public static uint GL_TEXTURE17 = 34001u;

		public static uint GL_TEXTURE17_ARB = 34001u;

		public static uint GL_TEXTURE18 = 34002u;

		public static uint GL_TEXTURE18_ARB = 34002u;

		public static uint GL_TEXTURE19 = 34003u;

		public static uint GL_TEXTURE19_ARB = 34003u;

		public static uint GL_TEXTURE2 = 33986u;

		public static uint GL_TEXTURE2_ARB = 33986u;

		public static uint GL_TEXTURE20 = 34004u;

		public static uint GL_TEXTURE20_ARB = 34004u;

		public static uint GL_TEXTURE21 = 34005u;

		public static uint GL_TEXTURE21_ARB = 34005u;

		public static uint GL_TEXTURE22 = 34006u;

		public static uint GL_TEXTURE22_ARB = 34006u;

		public static uint GL_TEXTURE23 = 34007u;

		public static uint GL_TEXTURE23_ARB = 34007u;

		public static uint GL_TEXTURE24 = 34008u;

		public static uint GL_TEXTURE24_ARB = 34008u;

		public static uint GL_TEXTURE25 = 34009u;

		public static uint GL_TEXTURE25_ARB = 34009u;

		public static uint GL_TEXTURE26 = 34010u;

		public static uint GL_TEXTURE26_ARB = 34010u;

		public static uint GL_TEXTURE27 = 34011u;

		public static uint GL_TEXTURE27_ARB = 34011u;

		public static uint GL_TEXTURE28 = 34012u;

		public static uint GL_TEXTURE28_ARB = 34012u;

		public static uint GL_TEXTURE29 = 34013u;

		public static uint GL_TEXTURE29_ARB = 34013u;

		public static uint GL_TEXTURE3 = 33987u;

		public static uint GL_TEXTURE3_ARB = 33987u;

		public static uint GL_TEXTURE30 = 34014u;

		public static uint GL_TEXTURE30_ARB = 34014u;

		public static uint GL_TEXTURE31 = 34015u;

		public static uint GL_TEXTURE31_ARB = 34015u;

		public static uint GL_TEXTURE4 = 33988u;

		public static uint GL_TEXTURE4_ARB = 33988u;

		public static uint GL_TEXTURE5 = 33989u;

		public static uint GL_TEXTURE5_ARB = 33989u;

		public static uint GL_TEXTURE6 = 33990u;

		public static uint GL_TEXTURE6_ARB = 33990u;

		public static uint GL_TEXTURE7 = 33991u;

		public static uint GL_TEXTURE7_ARB = 33991u;

		public static uint GL_TEXTURE8 = 33992u;

		public static uint GL_TEXTURE8_ARB = 33992u;

		public static uint GL_TEXTURE9 = 33993u;

		public static uint GL_TEXTURE9_ARB = 33993u;

		public static uint GL_TRANSFORM_BIT = 4096u;

		/// <summary>
		/// Transform feedback names pair with the same-valued aliases that follow;
		/// GL_INTERLEAVED_ATTRIBS (35980) and GL_SEPARATE_ATTRIBS (35981) are the two buffer modes.
		/// </summary>
		public static uint GL_TRANSFORM_FEEDBACK_BUFFER = 35982u;

		public static uint GL_TRANSFORM_FEEDBACK_BUFFER_BINDING = 35983u;

		public static uint GL_TRANSFORM_FEEDBACK_BUFFER_BINDING_EXT = 35983u;

		public static uint GL_TRANSFORM_FEEDBACK_BUFFER_EXT = 35982u;

		public static uint GL_TRANSFORM_FEEDBACK_BUFFER_MODE = 35967u;

		public static uint GL_TRANSFORM_FEEDBACK_BUFFER_MODE_EXT = 35967u;

		public static uint GL_TRANSFORM_FEEDBACK_BUFFER_SIZE = 35973u;

		public static uint GL_TRANSFORM_FEEDBACK_BUFFER_SIZE_EXT = 35973u;

		public static uint GL_TRANSFORM_FEEDBACK_BUFFER_START = 35972u;

		public static uint GL_TRANSFORM_FEEDBACK_BUFFER_START_EXT = 35972u;

		public static uint GL_TRANSFORM_FEEDBACK_PRIMITIVES_WRITTEN = 35976u;

		public static uint GL_TRANSFORM_FEEDBACK_PRIMITIVES_WRITTEN_EXT = 35976u;

		public static uint GL_TRANSFORM_FEEDBACK_VARYING_MAX_LENGTH = 35958u;

		public static uint GL_TRANSFORM_FEEDBACK_VARYING_MAX_LENGTH_EXT = 35958u;

		public static uint GL_TRANSFORM_FEEDBACK_VARYINGS = 35971u;

		public static uint GL_TRANSFORM_FEEDBACK_VARYINGS_EXT = 35971u;

		public static uint GL_TRANSPOSE_COLOR_MATRIX_ARB = 34022u;

		public static uint GL_TRANSPOSE_CURRENT_MATRIX_ARB = 34999u;

		public static uint GL_TRANSPOSE_MODELVIEW_MATRIX_ARB = 34019u;

		public static uint GL_TRANSPOSE_PROJECTION_MATRIX_ARB = 34020u;

		public static uint GL_TRANSPOSE_TEXTURE_MATRIX_ARB = 34021u;

		public static uint GL_TRIANGLE_FAN = 6u;

		public static uint GL_TRIANGLE_STRIP = 5u;

		public static uint GL_TRIANGLE_STRIP_ADJACENCY = 13u;

		/// <summary>
		/// GL_TRIANGLES is 4; Begin(GL_TRIANGLES) with 6 Vertex calls draws two separate triangles.
		/// </summary>
		public static uint GL_TRIANGLES = 4u;

		public static uint GL_TRIANGLES_ADJACENCY = 12u;

		/// <summary>
		/// GL_TRUE is 1, the byte DepthMask sends for true.
		/// </summary>
		public static uint GL_TRUE = 1u;

		public static uint GL_UNPACK_ALIGNMENT = 3317u;

		public static uint GL_UNPACK_IMAGE_HEIGHT = 32878u;

		public static uint GL_UNPACK_LSB_FIRST = 3313u;

		public static uint GL_UNPACK_ROW_LENGTH = 3314u;

		public static uint GL_UNPACK_SKIP_IMAGES = 32877u;

		public static uint GL_UNPACK_SKIP_PIXELS = 3316u;

		public static uint GL_UNPACK_SKIP_ROWS = 3315u;

		public static uint GL_UNPACK_SWAP_BYTES = 3312u;

		/// <summary>
		/// GL_UNSIGNED_BYTE (5121) gives one byte per component in GetTexImage output.
		/// </summary>
		public static uint GL_UNSIGNED_BYTE = 5121u;

		public static uint GL_UNSIGNED_BYTE_2_3_3_REV = 33634u;

		public static uint GL_UNSIGNED_BYTE_3_3_2 = 32818u;

		public static uint GL_UNSIGNED_BYTE_3_3_2_EXT = 32818u;

		public static uint GL_UNSIGNED_INT = 5125u;

		public static uint GL_UNSIGNED_INT_10_10_10_2 = 32822u;

		public static uint GL_UNSIGNED_INT_10_10_10_2_EXT = 32822u;

		public static uint GL_UNSIGNED_INT_10F_11F_11F_REV = 35899u;

		public static uint GL_UNSIGNED_INT_2_10_10_10_REV = 33640u;

		public static uint GL_UNSIGNED_INT_5_9_9_9_REV = 35902u;

		/// <summary>
		/// Packed pixel types store a whole pixel in one integer; each *_REV form reverses the
		/// component order within it, as GL_UNSIGNED_INT_8_8_8_8 (32821) versus
		/// GL_UNSIGNED_INT_8_8_8_8_REV (33639).
		/// </summary>
		public static uint GL_UNSIGNED_INT_8_8_8_8 = 32821u;

		public static uint GL_UNSIGNED_INT_8_8_8_8_EXT = 32821u;

		public static uint GL_UNSIGNED_INT_8_8_8_8_REV = 33639u;

		public static uint GL_UNSIGNED_INT_SAMPLER_1D = 36305u;

		public static uint GL_UNSIGNED_INT_SAMPLER_1D_ARRAY = 36310u;

		public static uint GL_UNSIGNED_INT_SAMPLER_2D = 36306u;

		public static uint GL_UNSIGNED_INT_SAMPLER_2D_ARRAY = 36311u;

		public static uint GL_UNSIGNED_INT_SAMPLER_2D_RECT = 36309u;

		public static uint GL_UNSIGNED_INT_SAMPLER_3D = 36307u;

		public static uint GL_UNSIGNED_INT_SAMPLER_BUFFER = 36312u;

		public static uint GL_UNSIGNED_INT_SAMPLER_CUBE = 36308u;

		public static uint GL_UNSIGNED_INT_SAMPLER_CUBE_MAP_ARRAY = 36879u;

		public static uint GL_UNSIGNED_INT_VEC2 = 36294u;

		public static uint GL_UNSIGNED_INT_VEC3 = 36295u;

		public static uint GL_UNSIGNED_INT_VEC4 = 36296u;

		public static uint GL_UNSIGNED_NORMALIZED_ARB = 35863u;

		public static uint GL_UNSIGNED_SHORT = 5123u;

		public static uint GL_UNSIGNED_SHORT_1_5_5_5_REV = 33638u;

		public static uint GL_UNSIGNED_SHORT_4_4_4_4 = 32819u;

		public static uint GL_UNSIGNED_SHORT_4_4_4_4_EXT = 32819u;

		public static uint GL_UNSIGNED_SHORT_4_4_4_4_REV = 33637u;

		public static uint GL_UNSIGNED_SHORT_5_5_5_1 = 32820u;

		public static uint GL_UNSIGNED_SHORT_5_5_5_1_EXT = 32820u;

		public static uint GL_UNSIGNED_SHORT_5_6_5 = 33635u;

		public static uint GL_UNSIGNED_SHORT_5_6_5_REV = 33636u;

		public static uint GL_UPPER_LEFT = 36002u;

		public static uint GL_V2F = 10784u;

		public static uint GL_V3F = 10785u;

		public static uint GL_VALIDATE_STATUS = 35715u;

		public static uint GL_VENDOR = 7936u;

		public static uint GL_VERSION = 7938u;

		public static uint GL_VERSION_1_1 = 1u;

		public static uint GL_VERTEX_ARRAY = 32884u;

		public static uint GL_VERTEX_ARRAY_BINDING = 34229u;

		public static uint GL_VERTEX_ARRAY_BUFFER_BINDING_ARB = 34966u;

		public static uint GL_VERTEX_ARRAY_COUNT_EXT = 32893u;

		public static uint GL_VERTEX_ARRAY_EXT = 32884u;

		public static uint GL_VERTEX_ARRAY_POINTER = 32910u;

		public static uint GL_VERTEX_ARRAY_POINTER_EXT = 32910u;

		public static uint GL_VERTEX_ARRAY_SIZE = 32890u;

		public static uint GL_VERTEX_ARRAY_SIZE_EXT = 32890u;

		public static uint GL_VERTEX_ARRAY_STRIDE = 32892u;

		public static uint GL_VERTEX_ARRAY_STRIDE_EXT = 32892u;

		public static uint GL_VERTEX_ARRAY_TYPE = 32891u;

		public static uint GL_VERTEX_ARRAY_TYPE_EXT = 32891u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_BUFFER_BINDING = 34975u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_BUFFER_BINDING_ARB = 34975u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_DIVISOR = 35070u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_ENABLED = 34338u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_ENABLED_ARB = 34338u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_INTEGER = 35069u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_NORMALIZED = 34922u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_NORMALIZED_ARB = 34922u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_POINTER = 34373u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_POINTER_ARB = 34373u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_SIZE = 34339u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_SIZE_ARB = 34339u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_STRIDE = 34340u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_STRIDE_ARB = 34340u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_TYPE = 34341u;

		public static uint GL_VERTEX_ATTRIB_ARRAY_TYPE_ARB = 34341u;

		public static uint GL_VERTEX_PROGRAM_ARB = 34336u;

		public static uint GL_VERTEX_PROGRAM_POINT_SIZE = 34370u;

		public static uint GL_VERTEX_PROGRAM_POINT_SIZE_ARB = 34370u;

		public static uint GL_VERTEX_PROGRAM_TWO_SIDE_ARB = 34371u;

		public static uint GL_VERTEX_SHADER = 35633u;

		public static uint GL_VERTEX_SHADER_ARB = 35633u;

		/// <summary>
		/// A query that returns four integers: x, y, width and height of the current viewport.
		/// </summary>
		public static uint GL_VIEWPORT = 2978u;

		public static uint GL_VIEWPORT_BIT = 2048u;

		public static uint GL_WEIGHT_ARRAY_BUFFER_BINDING_ARB = 34974u;

		public static uint GL_WIN_draw_range_elements = 1u;

		public static uint GL_WIN_swap_hint = 1u;

		public static uint GL_WRITE_ONLY = 35001u;

		public static uint GL_WRITE_ONLY_ARB = 35001u;

		public static uint GL_XOR = 5382u;

		/// <summary>
		/// GL_ZERO is 0 as a blend factor and stencil value.
		/// </summary>
		public static uint GL_ZERO = 0u;

		public static uint GL_ZOOM_X = 3350u;

		public static uint GL_ZOOM_Y = 3351u;

		/// <summary>
		/// GLU values start from 100000, a range apart from the GL values, so a GLU number never
		/// equals a GL enumerant.
		/// </summary>
		public static uint GLU_AUTO_LOAD_MATRIX = 100200u;

		public static uint GLU_CULLING = 100201u;

		public static uint GLU_DISPLAY_MODE = 100204u;

		public static uint GLU_DOMAIN_DISTANCE = 100217u;

		public static uint GLU_EXTENSIONS = 100801u;

		public static uint GLU_FALSE = 0u;

		public static uint GLU_FILL = 100012u;

		public static uint GLU_FLAT = 100001u;

		public static uint GLU_INCOMPATIBLE_GL_VERSION = 100903u;

		public static uint GLU_INSIDE = 100021u;

		public static uint GLU_INVALID_ENUM = 100900u;

		public static uint GLU_INVALID_VALUE = 100901u;

		public static uint GLU_LINE = 100011u;

		public static uint GLU_MAP1_TRIM_2 = 100210u;

		public static uint GLU_MAP1_TRIM_3 = 100211u;

		public static uint GLU_NONE = 100002u;

		/// <summary>
		/// The NURBS error codes are 100250 + n for n from 1 to 37, so GLU_NURBS_ERROR37 is 100287.
		/// </summary>
		public static uint GLU_NURBS_ERROR1 = 100251u;

		public static uint GLU_NURBS_ERROR10 = 100260u;

		public static uint GLU_NURBS_ERROR11 = 100261u;

		public static uint GLU_NURBS_ERROR12 = 100262u;

		public static uint GLU_NURBS_ERROR13 = 100263u;

		public static uint GLU_NURBS_ERROR14 = 100264u;

		public static uint GLU_NURBS_ERROR15 = 100265u;

		public static uint GLU_NURBS_ERROR16 = 100266u;

		public static uint GLU_NURBS_ERROR17 = 100267u;

		public static uint GLU_NURBS_ERROR18 = 100268u;

		public static uint GLU_NURBS_ERROR19 = 100269u;

		public static uint GLU_NURBS_ERROR2 = 100252u;

		public static uint GLU_NURBS_ERROR20 = 100270u;

		public static uint GLU_NURBS_ERROR21 = 100271u;

		public static uint GLU_NURBS_ERROR22 = 100272u;

		public static uint GLU_NURBS_ERROR23 = 100273u;

		public static uint GLU_NURBS_ERROR24 = 100274u;

		public static uint GLU_NURBS_ERROR25 = 100275u;

		public static uint GLU_NURBS_ERROR26 = 100276u;

		public static uint GLU_NURBS_ERROR27 = 100277u;

		public static uint GLU_NURBS_ERROR28 = 100278u;

		public static uint GLU_NURBS_ERROR29 = 100279u;

		public static uint GLU_NURBS_ERROR3 = 100253u;

		public static uint GLU_NURBS_ERROR30 = 100280u;

		public static uint GLU_NURBS_ERROR31 = 100281u;

		public static uint GLU_NURBS_ERROR32 = 100282u;

		public static uint GLU_NURBS_ERROR33 = 100283u;

		public static uint GLU_NURBS_ERROR34 = 100284u;

		public static uint GLU_NURBS_ERROR35 = 100285u;

		public static uint GLU_NURBS_ERROR36 = 100286u;

		public static uint GLU_NURBS_ERROR37 = 100287u;

		public static uint GLU_NURBS_ERROR4 = 100254u;

		public static uint GLU_NURBS_ERROR5 = 100255u;

		public static uint GLU_NURBS_ERROR6 = 100256u;

		public static uint GLU_NURBS_ERROR7 = 100257u;

		public static uint GLU_NURBS_ERROR8 = 100258u;

		public static uint GLU_NURBS_ERROR9 = 100259u;

		public static uint GLU_OUT_OF_MEMORY = 100902u;

		public static uint GLU_OUTLINE_PATCH = 100241u;

		public static uint GLU_OUTLINE_POLYGON = 100240u;

		public static uint GLU_OUTSIDE = 100020u;

		public static uint GLU_PARAMETRIC_ERROR = 100216u;

		public static uint GLU_PARAMETRIC_TOLERANCE = 100202u;

		public static uint GLU_PATH_LENGTH = 100215u;

		public static uint GLU_POINT = 100010u;

		public static uint GLU_SAMPLING_METHOD = 100205u;

		public static uint GLU_SAMPLING_TOLERANCE = 100203u;

		public static uint GLU_SILHOUETTE = 100013u;

		public static uint GLU_SMOOTH = 100000u;

		/// <summary>
		/// Each tessellator callback has a data variant at its value plus 6: BEGIN 100100 pairs
		/// with BEGIN_DATA 100106, up to COMBINE 100105 with COMBINE_DATA 100111.
		/// </summary>
		public static uint GLU_TESS_BEGIN = 100100u;

		public static uint GLU_TESS_BEGIN_DATA = 100106u;

		public static uint GLU_TESS_BOUNDARY_ONLY = 100141u;

		public static uint GLU_TESS_COMBINE = 100105u;

		public static uint GLU_TESS_COMBINE_DATA = 100111u;

		public static uint GLU_TESS_COORD_TOO_LARGE = 100155u;

		public static uint GLU_TESS_EDGE_FLAG = 100104u;

		public static uint GLU_TESS_EDGE_FLAG_DATA = 100110u;

		public static uint GLU_TESS_END = 100102u;

		public static uint GLU_TESS_END_DATA = 100108u;

		public static uint GLU_TESS_ERROR = 100103u;

		public static uint GLU_TESS_ERROR_DATA = 100109u;

		/// <summary>
		/// GLU_TESS_ERROR n is 100150 + n. The named tessellator errors repeat these numbers:
		/// MISSING_BEGIN_POLYGON is error 1, MISSING_BEGIN_CONTOUR error 2, and COORD_TOO_LARGE
		/// error 5 (100155).
		/// </summary>
		public static uint GLU_TESS_ERROR1 = 100151u;

		public static uint GLU_TESS_ERROR2 = 100152u;

		public static uint GLU_TESS_ERROR3 = 100153u;

		public static uint GLU_TESS_ERROR4 = 100154u;

		public static uint GLU_TESS_ERROR5 = 100155u;

		public static uint GLU_TESS_ERROR6 = 100156u;

		public static uint GLU_TESS_ERROR7 = 100157u;

		public static uint GLU_TESS_ERROR8 = 100158u;

		/// <summary>
		/// The only double in the table; the tessellator reports GLU_TESS_COORD_TOO_LARGE for input
		/// coordinates beyond this magnitude.
		/// </summary>
		public static double GLU_TESS_MAX_COORD = 1E+150;

		public static uint GLU_TESS_MISSING_BEGIN_CONTOUR = 100152u;

		public static uint GLU_TESS_MISSING_BEGIN_POLYGON = 100151u;

		public static uint GLU_TESS_MISSING_END_CONTOUR = 100154u;

		public static uint GLU_TESS_MISSING_END_POLYGON = 100153u;

		public static uint GLU_TESS_NEED_COMBINE_CALLBACK = 100156u;

		public static uint GLU_TESS_TOLERANCE = 100142u;

		public static uint GLU_TESS_VERTEX = 100101u;

		public static uint GLU_TESS_VERTEX_DATA = 100107u;

		/// <summary>
		/// Winding rules run from GLU_TESS_WINDING_ODD (100130) to GLU_TESS_WINDING_ABS_GEQ_TWO
		/// (100134), set through GLU_TESS_WINDING_RULE (100140).
		/// </summary>
		public static uint GLU_TESS_WINDING_ABS_GEQ_TWO = 100134u;

		public static uint GLU_TESS_WINDING_NEGATIVE = 100133u;

		public static uint GLU_TESS_WINDING_NONZERO = 100131u;

		public static uint GLU_TESS_WINDING_ODD = 100130u;

		public static uint GLU_TESS_WINDING_POSITIVE = 100132u;

		public static uint GLU_TESS_WINDING_RULE = 100140u;

		public static uint GLU_TRUE = 1u;

		public static uint GLU_U_STEP = 100206u;

		public static uint GLU_V_STEP = 100207u;

		public static uint GLU_VERSION = 100800u;

		public static uint GLU_VERSION_1_1 = 1u;

		public static uint GLU_VERSION_1_2 = 1u;

		/// <summary>
		/// Does no setup; the instance holds nothing that the GL methods use, so creating one has
		/// no effect of its own on GL state.
		/// </summary>
		public OpenGL()
		{
		}

		/// <summary>
		/// Reached only through Dispose(bool) when disposing is true, that is from the public
		/// Dispose or from a subclass override that calls the base with true.
		/// </summary>
		private void ReleaseResources()
		{
		}

		/// <summary>
		/// Multiplies the current matrix of the stack selected by GL_MATRIX_MODE by a rotation of
		/// angle degrees about the axis (x, y, z). Later vertices see transforms in reverse call
		/// order: after Translate(5, 0, 0) then Rotate(90, 0, 0, 1), the vertex (1, 0, 0) is
		/// rotated to (0, 1, 0) and then moved to (5, 1, 0).
		/// </summary>
		public void Rotate(float angle, float x, float y, float z)
		{
			Module1.glRotatef(angle, x, y, z);
		}

		/// <summary>
		/// The width must be positive; zero or a negative width records GL_INVALID_VALUE for
		/// GetError and keeps the old width.
		/// </summary>
		public void LineWidth(float width)
		{
			Module1.glLineWidth(width);
		}

		/// <summary>
		/// Sets all four components of the current color, which later Vertex calls take, and which
		/// also feeds the material when GL_COLOR_MATERIAL is enabled.
		/// </summary>
		public void Color(float r, float g, float b, float a)
		{
			Module1.glColor4f(r, g, b, a);
		}

		/// <summary>
		/// The three-component form sets alpha to 1.0, so it replaces any alpha set earlier by the
		/// four-component overload.
		/// </summary>
		public void Color(float r, float g, float b)
		{
			Module1.glColor3f(r, g, b);
		}

		/// <summary>
		/// Takes a capability value such as GL_DEPTH_TEST or GL_TEXTURE_2D. An unknown value
		/// records GL_INVALID_ENUM, and a call between Begin and End records GL_INVALID_OPERATION;
		/// neither throws here.
		/// </summary>
		public void Enable(uint cap)
		{
			Module1.glEnable(cap);
		}

		/// <summary>
		/// Copies the top matrix of the current stack so later Rotate, Scale and Translate calls
		/// can be undone by PopMatrix; the depth limit comes from the GL_MAX_*_STACK_DEPTH queries.
		/// </summary>
		public void PushMatrix()
		{
			Module1.glPushMatrix();
		}

		/// <summary>
		/// C# overload rules send integer arguments here: Scale(2, 2, 2) calls this float version,
		/// because float converts implicitly to double but not the reverse.
		/// </summary>
		public void Scale(float x, float y, float z)
		{
			Module1.glScalef(x, y, z);
		}

		/// <summary>
		/// Chosen when any argument is a double, as in Scale(1.0, 2, 3); the scale applies to the
		/// current matrix just as the float form does.
		/// </summary>
		public void Scale(double x, double y, double z)
		{
			Module1.glScaled(x, y, z);
		}

		/// <summary>
		/// Integer literals resolve to this float overload, as with Scale; only an explicit double
		/// argument selects the double version.
		/// </summary>
		public void Translate(float x, float y, float z)
		{
			Module1.glTranslatef(x, y, z);
		}

		/// <summary>
		/// Calls the double entry point; the shift is added to the current matrix of the active
		/// stack.
		/// </summary>
		public void Translate(double x, double y, double z)
		{
			Module1.glTranslated(x, y, z);
		}

		/// <summary>
		/// Binds texture name texture to target on the active unit; name 0 brings back the default
		/// texture for that target. Later TexParameter and GetTexImage calls on the same target act
		/// on this texture.
		/// </summary>
		public void BindTexture(uint target, uint texture)
		{
			Module1.glBindTexture(target, texture);
		}

		/// <summary>
		/// Starts a primitive of the given mode; every Vertex up to the matching End belongs to it.
		/// Between Begin and End only per-vertex calls are valid: Enable, Disable, PushMatrix,
		/// BindTexture or GetError there records GL_INVALID_OPERATION.
		/// </summary>
		public void Begin(uint mode)
		{
			Module1.glBegin(mode);
		}

		/// <summary>
		/// Sets the current texture coordinate with r = 0 and q = 1. It must come before the Vertex
		/// it applies to, because each Vertex takes whatever coordinate is current when it is
		/// called.
		/// </summary>
		public void TexCoord(double x, double y)
		{
			Module1.glTexCoord2d(x, y);
		}

		/// <summary>
		/// Emits a vertex using the current color and texture coordinate; called outside Begin and
		/// End it has no defined effect.
		/// </summary>
		public void Vertex(double x, double y, double z)
		{
			Module1.glVertex3d(x, y, z);
		}

		/// <summary>
		/// Closes the primitive opened by Begin. Calling End without Begin, or Begin twice without
		/// End, records GL_INVALID_OPERATION.
		/// </summary>
		public void End()
		{
			Module1.glEnd();
		}

		/// <summary>
		/// The counterpart of Enable for the same capability values, such as GL_BLEND or GL_LIGHT0.
		/// </summary>
		public void Disable(uint t)
		{
			Module1.glDisable(t);
		}

		/// <summary>
		/// Restores the matrix saved by the matching PushMatrix on the same stack; changing
		/// GL_MATRIX_MODE in between makes it pop a different stack.
		/// </summary>
		public void PopMatrix()
		{
			Module1.glPopMatrix();
		}

		/// <summary>
		/// Returns one recorded error code and clears that flag; several flags can be set at once,
		/// so read until GL_NO_ERROR (0) comes back. Results compare with the error fields such as
		/// GL_INVALID_ENUM (1280).
		/// </summary>
		public uint GetError()
		{
			// The native result is passed on as a plain uint; no exception is raised here for any
			// value.
			uint num = Module1.glGetError();
			return num;
		}

		/// <summary>
		/// The float parameter carries either a real number or an enumerant:
		/// TexParameter(GL_TEXTURE_2D, GL_TEXTURE_MIN_FILTER, GL_LINEAR) sends 9729.0f, which the
		/// GL reads back as the enumerant 9729.
		/// </summary>
		public void TexParameter(uint target, uint pname, float param)
		{
			Module1.glTexParameterf(target, pname, param);
		}

		/// <summary>
		/// Usually called as TexEnv(GL_TEXTURE_ENV, GL_TEXTURE_ENV_MODE, GL_MODULATE); as with
		/// TexParameter, the enumerant arrives as a whole-number float.
		/// </summary>
		public void TexEnv(uint target, uint pname, float param)
		{
			Module1.glTexEnvf(target, pname, param);
		}

		/// <summary>
		/// Writes level level of the texture bound to target into pixels, in the given format and
		/// type. The buffer must hold the full padded image, sized from GL_TEXTURE_WIDTH and
		/// GL_TEXTURE_HEIGHT of that level and GL_PACK_ALIGNMENT; callers need an unsafe context
		/// and memory fixed in place for the call.
		/// </summary>
		public unsafe void GetTexImage(uint target, int level, uint format, uint type, void* pixels)
		{
			Module1.glGetTexImage(target, level, format, type, pixels);
		}

		/// <summary>
		/// The bool is marshalled as one byte and sent as 1 or 0, matching GL_TRUE and GL_FALSE.
		/// With false, the depth test still runs but the depth buffer is not written.
		/// </summary>
		public void DepthMask([MarshalAs(UnmanagedType.U1)] bool x)
		{
			Module1.glDepthMask((byte)(x ? 1 : 0));
		}

		/// <summary>
		/// Virtual so a subclass can add its own cleanup and call this base version. With disposing
		/// false nothing happens; the MarshalAs attribute only matters if the method is called
		/// across an interop boundary.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		/// <summary>
		/// Nothing records that disposal has happened, so each call reaches ReleaseResources again
		/// and the GL methods remain callable afterwards.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Runs after Dispose(true) so that the object is not finalized later; any finalizer in
			// a subclass is skipped once this has run.
			GC.SuppressFinalize(this);
		}
	}
}

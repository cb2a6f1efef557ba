// Stand-in for Prime31's P31RestKit plug-in, which two scripts only name in a using: the namespace
// needs one type to exist in this assembly, so it holds an empty internal one.
namespace P31RestKit {
	internal class Placeholder {
	}
}

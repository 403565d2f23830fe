// Stand-in for the Noah host program the module connects to (see README).
namespace Noah
{
}

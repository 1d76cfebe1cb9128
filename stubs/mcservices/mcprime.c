/* Stand-in for the native services library's core (libmcprime.so): the maker's SDK can't be had here. */

/* The real core loads its connection helper; this stand-in has nothing to load. */
void mc_connection_load_helper(void)
{
}

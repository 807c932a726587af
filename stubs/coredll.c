/* Stand-in for the Pocket PC system library coredll.dll, built into libcoredll.so beside the exe.
 * Only SipShowIM, which frmR calls to raise and lower the soft keyboard (the input panel), is
 * here. A desktop has a real keyboard and no input panel, so it does nothing. */
void SipShowIM(unsigned int dwFlag)
{
	(void)dwFlag;
}

/*
 * Stand-in for AYGShell.dll (Windows CE shell) SHFullScreen. This host has no task bar, SIP
 * button or start icon to show or hide, so every request is done already and succeeds.
 */
int SHFullScreen(void *hwndRequester, unsigned int dwState)
{
    return 1;
}

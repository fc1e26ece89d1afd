/* Stand-in for Windows' advapi32.dll LogonUser: checks a local account of this machine against its shadow entry. */
#include <crypt.h>
#include <pwd.h>
#include <shadow.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

/* Only local accounts: an empty domain, "." or this machine's name. */
static int is_local_domain(const char *domain)
{
    char host[256];

    if (domain == NULL || domain[0] == '\0' || strcmp(domain, ".") == 0)
        return 1;
    if (gethostname(host, sizeof host) != 0)
        return 0;
    host[sizeof host - 1] = '\0';
    return strcasecmp(domain, host) == 0;
}

/* Returns nonzero and a nonzero token when the user exists and the password matches its shadow entry. */
int LogonUser(const char *username, const char *domain, const char *password,
              int logonType, int logonProvider, intptr_t *token)
{
    struct spwd *shadow;
    const char *hash;

    (void)logonType;
    (void)logonProvider;

    if (username == NULL || password == NULL || !is_local_domain(domain) || getpwnam(username) == NULL)
        return 0;

    shadow = getspnam(username);
    if (shadow == NULL || shadow->sp_pwdp == NULL)
        return 0;

    hash = crypt(password, shadow->sp_pwdp);
    if (hash == NULL || strcmp(hash, shadow->sp_pwdp) != 0)
        return 0;

    *token = 1;
    return 1;
}

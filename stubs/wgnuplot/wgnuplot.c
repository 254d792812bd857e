/* Stand-in for wgnuplot.exe, the batch gnuplot the program runs on a .plt script to draw an EMF
 * graph: runs Debian's gnuplot (/usr/bin/gnuplot) on the script named by the argument and waits
 * for it, so the program finds a process named "wgnuplot" while the graph is drawn. */
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <sys/wait.h>

int main(int argc, char **argv)
{
    char *args[4] = { "gnuplot", NULL, NULL, NULL };
    int n = 1, status = 0;
    pid_t pid;
    if (argc > 1) {
        /* The program passes the script path quoted; strip quotes a shell would have removed. */
        char *p = argv[1];
        size_t len = strlen(p);
        if (len > 1 && p[0] == '"' && p[len - 1] == '"') { p[len - 1] = 0; p++; }
        args[n++] = p;
    }
    if (argc > 2) args[n++] = argv[2];
    pid = fork();
    if (pid < 0) { perror("wgnuplot"); return 1; }
    if (pid == 0) {
        execv("/usr/bin/gnuplot", args);
        perror("wgnuplot: /usr/bin/gnuplot");
        _exit(127);
    }
    if (waitpid(pid, &status, 0) < 0) { perror("wgnuplot"); return 1; }
    return WIFEXITED(status) ? WEXITSTATUS(status) : 1;
}

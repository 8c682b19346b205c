/* Stands in for the phone's wall clock, which its user sets apart from the network's time: the device's process (and the tests' host,
 * which runs the device in-process) starts with this library preloaded (LD_PRELOAD=libphoneclock.so, made by AndroidDevice.csproj with
 * this machine's cc). It adds the phone's offset to CLOCK_REALTIME as clock_gettime reads it, which is what .NET's DateTime.UtcNow reads
 * on Linux (libSystem.Native's SystemNative_GetSystemTimeAsTicks); the monotonic clocks (sleeps, timers, Stopwatch) and the others stay real.
 * The offset is this process's own: the device sets it when `clock` is typed (SystemClock in stubs/Android), other processes keep 0. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <time.h>

/* How far the phone's wall clock is from this machine's, in nanoseconds. */
long long phone_clock_offset_ns;

int clock_gettime(clockid_t clock, struct timespec *ts)
{
    static int (*real)(clockid_t, struct timespec *);
    if (!real) real = (int (*)(clockid_t, struct timespec *))dlsym(RTLD_NEXT, "clock_gettime");
    int r = real(clock, ts);
    long long offset = __atomic_load_n(&phone_clock_offset_ns, __ATOMIC_RELAXED);
    if (r == 0 && clock == CLOCK_REALTIME && offset != 0)
    {
        long long ns = ts->tv_sec * 1000000000LL + ts->tv_nsec + offset;
        ts->tv_sec = ns / 1000000000LL;
        ts->tv_nsec = ns % 1000000000LL;
    }
    return r;
}

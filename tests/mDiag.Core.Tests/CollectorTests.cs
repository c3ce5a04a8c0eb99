/*
 * Runs each collector against the sample host files and checks that it reports no error and that
 * its flattened text contains an expected excerpt. It also checks the messages two collectors give
 * on a host with no data. Finally, it checks that Proc.Run returns when a child process hangs or
 * floods standard error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using mDiag.Core.Collectors;
using mDiag.Core.Models;
using Xunit;

namespace mDiag.Core.Tests {
    public class CollectorTests {
        static ReportSection Collect(Type type) => ((ICollector)Activator.CreateInstance(type)).Collect();

        /// <summary>
        /// Flattens fields as "Label: Value" and table rows joined by " | ", one per line, so a
        /// multi-line expected excerpt must match consecutive fields in order.
        /// </summary>
        static string Text(ReportSection s) => string.Join("\n", s.Fields.Select(f => f.Label + ": " + f.Value)
            .Concat(s.Tables.SelectMany(t => t.Rows.Select(r => string.Join(" | ", r)))));

        [Theory]
        [InlineData(typeof(CpuCollector), "Model: 12th Gen Intel(R) Core(TM) i5-12500H\nJádra: 12\nVlákna: 16")]
        [InlineData(typeof(MemoryCollector), "Celkem RAM: 15.8 GB\nVolná RAM: 6.5 GB\nDIMM 0 | 8.0 GB | 4800 | Samsung")]
        [InlineData(typeof(GpuCollector), "Intel(R) Iris(R) Xe Graphics | 1.0 GB | 31.0.101.5333 | 20240215000000.000000-000 | 1920×1200 | 60")]
        [InlineData(typeof(MotherboardBiosCollector), "S/N: L1HF2AB0C1D\nBIOS verze: N3MET19W (1.18 )")]
        [InlineData(typeof(DriversCollector), "Realtek PCIe GbE Family Controller | 10.68.815.2023")]
        [InlineData(typeof(NetworkCollector), "Wi-Fi SSID: Novakovi-5G\nSíla signálu: 86%\nTyp rádia: 802.11ax\nKanál: 44\nRychlost příjmu (Mb/s): 1201\n" +
            "Rychlost přenosu (Mb/s): 960\nIntel(R) Wi-Fi 6E AX211 160MHz | A4:C3:F0:12:34:56 | 192.168.1.23, fe80::4c1a:2b3c:9d8e:1f20 | 192.168.1.1 | 192.168.1.1, 8.8.8.8 | TRUE")]
        [InlineData(typeof(PeripheralsCollector), "Microsoft Print to PDF | 3\nFingerprint Sensor | 28")]
        [InlineData(typeof(ServicesCollector), "Audiosrv | Windows Audio | Running | Auto\nSpooler | Print Spooler | ⚠ Stopped | Auto\nwuauserv | Windows Update | Stopped | Manual")]
        [InlineData(typeof(BatteryThermalCollector), "Nabití (%): 87\nStav: 2\nTeplota (°C): 40.1\nTeplota (°C): 55.1")]
        [InlineData(typeof(EventLogErrorsCollector), "ID chybujícího procesu: 0x1f4c Čas spuštění chybující aplikace: 0…\n07.12.2026 10:02:55 | System | 7000")]
        [InlineData(typeof(InstalledSoftwareCollector), "Google Chrome | 131.0.6778.109 | Google LLC")]
        [InlineData(typeof(ReliabilityCollector), "Application Error | Aplikace explorer.exe přestala pracovat a byla zavřena.")]
        public void CollectorReadsTheHost(Type type, string expected) {
            // Reset the environment on every run, because other tests change WINHOST, PATH and the
            // public IP URL.
            Host.Use();
            var s = Collect(type);
            Assert.Null(s.Error);
            Assert.Contains(expected, Text(s));
        }

        [Theory]
        [InlineData(typeof(BatteryThermalCollector), "Baterie ani teplotní čidla nejsou dostupná")]
        [InlineData(typeof(ReliabilityCollector), "Žádné spolehlivostní záznamy")]
        public void HostWithoutDataGivesError(Type type, string error) {
            // A fresh empty temporary directory has no wmi files, so the WMI queries find no
            // objects.
            Host.Use(Host.EmptyHost());
            Assert.Equal(error, Collect(type).Error);
        }

        [Theory]
        [InlineData("echo partial; exec sleep 20", "partial")]
        [InlineData("head -c 200000 /dev/zero >&2; echo done", "done")]
        public async Task ProcessThatHangsOrFillsStandardErrorDoesNotHangTheCaller(string script, string output) {
            // The child either sleeps far past the 1000 limit or writes 200000 bytes to standard
            // error, and the call must still return the standard output printed so far.
            var run = Task.Run(() => Proc.Run("sh", "-c \"" + script + "\"", 1000));
            // If Proc.Run hangs, the ten-second delay finishes first and the assertion fails
            // instead of the test hanging.
            Assert.Same(run, await Task.WhenAny(run, Task.Delay(10000)));
            Assert.Equal(output, (await run).Trim());
        }
    }
}

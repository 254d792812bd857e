# Stand-in for the ToxicoDiffusion engine's program file: run after ToxicoDiffFunction.R and
# rVars=dget(<data>.rdat). Fits each dose group's response over time, then writes the text report
# (OutFile), the bootstrap slopes (BStrapResult) and five PNG graphs under the names in rVars:
# Observed_Trajectory, Residual_Grouped_By_Dose, Residual, Fitted_Trajectory and Bootstrap.

local({
  options(width = 200)
  info <- rVars$info
  d <- tdReadData(info)
  fit <- tdFit(d)
  d <- fit$data
  boot <- matrix(tdBoot(d, fit$doses), ncol = length(fit$doses))
  colnames(boot) <- paste0("dose_", fit$doses)
  cols <- rainbow(length(fit$doses), end = 0.8)[match(d$dose, fit$doses)]
  xl <- info[["Header.TIME"]]; yl <- info[["Header.RESP"]]

  tdGraph(info$Observed_Trajectory, function() {
    plot(d$time, d$resp, type = "n", xlab = xl, ylab = yl, main = "Observed trajectories")
    for (a in unique(paste(d$dose, d$id))) {
      k <- paste(d$dose, d$id) == a
      lines(d$time[k], d$resp[k], type = "b", pch = 19, col = cols[k][1])
    }
    legend("topleft", legend = paste("dose", fit$doses), col = rainbow(length(fit$doses), end = 0.8), lty = 1, bty = "n")
  })
  tdGraph(info$Residual_Grouped_By_Dose, function() {
    boxplot(resid ~ dose, data = d, xlab = info[["Header.DOSE"]], ylab = "Residual", main = "Residuals grouped by dose")
    abline(h = 0, lty = 2)
  })
  tdGraph(info$Residual, function() {
    plot(d$fitted, d$resid, pch = 19, col = cols, xlab = "Fitted response", ylab = "Residual", main = "Residuals")
    abline(h = 0, lty = 2)
  })
  tdGraph(info$Fitted_Trajectory, function() {
    plot(d$time, d$resp, pch = 19, col = cols, xlab = xl, ylab = yl, main = "Fitted trajectories by dose")
    for (i in seq_along(fit$doses)) {
      g <- d[d$dose == fit$doses[i], ]; o <- order(g$time)
      lines(g$time[o], g$fitted[o], lwd = 2, col = rainbow(length(fit$doses), end = 0.8)[i])
    }
  })
  tdGraph(info$Bootstrap, function() {
    boxplot(boot, names = fit$doses, xlab = info[["Header.DOSE"]], ylab = "Slope",
            main = sprintf("Bootstrap of the slope (%d resamples of animals)", nrow(boot)))
    points(seq_along(fit$doses), fit$table$slope, pch = 4, cex = 2, col = "red")
  })
  write.table(boot, info$BStrapResult, sep = "\t", quote = FALSE, row.names = FALSE)

  q <- apply(boot, 2, quantile, probs = c(0.025, 0.975))
  tab <- fit$table
  out <- c("ToxicoDiffusion stand-in: least-squares fit of response on time per dose group",
           "  model: response = intercept + slope * time", "",
           paste("Data file:", info$DataText),
           sprintf("Columns: id = %s, dose = %s, time = %s, response = %s",
                   info[["Header.ANID"]], info[["Header.DOSE"]], xl, yl),
           sprintf("Observations: %d   Animals: %d   Dose groups: %d", nrow(d), length(unique(paste(d$dose, d$id))), nrow(tab)),
           "", "Fitted parameters by dose group", "",
           capture.output(print(format(data.frame(tab, boot.slope.2.5 = q[1, ], boot.slope.97.5 = q[2, ]),
                                       digits = 5), row.names = FALSE)),
           "", sprintf("Bootstrap: %d resamples of animals within dose group (seed 20)", nrow(boot)),
           sprintf("Residual sum of squares (all groups) = %.6g", sum(d$resid^2)))
  writeLines(out, info$OutFile)
})
